public class BattleMessage
{
    public string netId;
    public Battlemsg_ID id;
    public object data;
}
