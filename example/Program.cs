using System;
using UnityEngine;

/// <summary>
/// The start of the game: what Unity's build settings and player loop do. Registers the scenes by
/// build index, loads scene 0 and then feeds the commands read from standard input, one a line,
/// until the end of input, `quit` or Application.Quit.
/// </summary>
static class Program
{
    static void Main()
    {
        bool quitting = false;
        Application.quitting += () => quitting = true;
        Scenes.Register();
        Host.LoadScene(0);
        string line;
        while (!quitting && !Host.QuitRequested && (line = Console.ReadLine()) != null)
            Console.Write(Commands.Execute(line));
    }
}
