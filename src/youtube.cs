/// <summary>
/// Address (without "https://") of each level's hint video, entry 0 for level 1. Placeholders.
/// </summary>
public class youtube {

    public static string[] Link = new string[59];

    static youtube()
    {
        for (int i = 0; i < Link.Length; i++)
            Link[i] = "www.youtube.com/hint/level" + (i + 1);
    }
}
