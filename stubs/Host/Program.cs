// Stands in for the Unity player: starts the game's first scene and reads the host's commands from
// standard input, one a line, answering on standard output (see CommandRunner). The game's log goes
// to standard error. Ends on quit, at the end of input, or when the game calls Application.Quit.
using System;

public static class Program
{
    public static int Main()
    {
        var output = Console.Out;
        var runner = new CommandRunner(output);
        runner.Start();
        string line;
        while (!runner.Ended && (line = Console.ReadLine()) != null)
        {
            runner.Execute(line);
            output.Flush();
        }
        if (!runner.Ended) runner.Execute("quit");
        output.Flush();
        return 0;
    }
}
