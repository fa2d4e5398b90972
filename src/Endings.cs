/// <summary>
/// The id of the ending reached, which EndExplain shows.
/// </summary>
public class Endings {
    public static string explain = "";
}
