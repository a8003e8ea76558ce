public class Damage
{
    public float damage;
    public BaseCharacter source;
    public bool realDamage;
    public Damage(BaseCharacter c,float damage,bool realDamage)
    {
        this.source = c;
        this.damage = damage;
        this.realDamage = realDamage;
    }
}
