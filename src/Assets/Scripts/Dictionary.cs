using System.Collections.Generic;

//texts of the game by key
public class Dictionary
{
    public static Dictionary<string, string> get = new Dictionary<string, string>()
    {
        {"level", "Level"},
        {"subject", "Roll through the levels!"},
        {"description", "Look how far I rolled. Can you beat it?"}
    };
}
