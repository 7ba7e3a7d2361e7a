/// <summary>
/// Pairs a display name with an integer type; no behavior.
/// </summary>
public class ActivityTip
{
    public string name;
    public int type;
}
