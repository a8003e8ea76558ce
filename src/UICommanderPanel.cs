public class UICommanderPanel : BaseUIPanel
{
}
