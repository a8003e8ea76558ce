/// <summary>
/// Carries a network battle message as text in the form "netId|id|data", with id written as its
/// integer value.
/// </summary>
public class BattleMessage
{
    public string netId;
    public Battlemsg_ID id;
    public object data;

    public override string ToString()
    {
        return netId + "|" + (int)id + "|" + data;
    }

    public static BattleMessage Parse(string msg)
    {
        // The split limit of 3 keeps any '|' inside data intact. Parse always returns data as a
        // string, whatever type it was sent as.
        string[] parts = msg.Split(new char[] { '|' }, 3);
        return new BattleMessage { netId = parts[0], id = (Battlemsg_ID)int.Parse(parts[1]), data = parts[2] };
    }
}
