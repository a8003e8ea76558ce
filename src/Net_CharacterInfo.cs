/// <summary>
/// Serialisable character entry for a match: id, level and enhancement levels.
/// </summary>
public class Net_CharacterInfo
{
    public int id;
    public int level;
    public int attEh;
    public int defenceEh;
    public int hpEh;
}
