public class UI_CharacterMakePane : BaseUIPanel
{
    public bool isInfantry;

    public void SetMakeType(bool isInfantry)
    {
        this.isInfantry = isInfantry;
    }
}
