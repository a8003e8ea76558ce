/// <summary>
/// Serialisable player or commander info carried inside room messages.
/// </summary>
public class Net_PlayerInfo
{
    public string id;
    public string name;
    public int level;
    public string skill;
}
