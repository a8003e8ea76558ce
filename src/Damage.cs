/// <summary>
/// One hit: the character that dealt it, its amount and the realDamage flag, all set by the
/// constructor.
/// </summary>
public class Damage
{
    public float damage;
    public BaseCharacter source;
    public bool realDamage;
    public Damage(BaseCharacter source,float damage,bool realDamage)
    {
        this.source = source;
        this.damage = damage;
        this.realDamage = realDamage;
    }
}
