namespace KBEngine
{
    public class Account : Entity
    {
    }
}
