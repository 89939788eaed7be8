// The host's entry point, in place of the Unity player: starts in CampScene and runs one command a line from standard input.
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
