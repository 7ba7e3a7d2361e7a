using Host;

/// <summary>What each test class uses to drive the game: lines run through the host as typed input, and the client's text by id.</summary>
static class Typed
{
    internal static void Run(params string[] lines)
    {
        foreach (var line in lines) Game.Run(line);
    }

    internal static string Text(int id) => TextDataManger.Instance.LocalLanguageDesc(id);
}
