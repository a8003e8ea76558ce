// The newbie guide of the World: UIGameNewbieGuide (checkOnStart) with its panel and one
// NewbieGuideNode a step (progress 0, 1, 2), each with a Text telling the step.
using UnityEngine;
using static Layout;

public static partial class WorldUI
{
    static partial void LayGuide(Transform root)
    {
        UIGameNewbieGuide guide = Add<UIGameNewbieGuide>(root, "UIGameNewbieGuide");
        GameObject panel = Go("Panel", guide.transform, false);
        guide.maxNodeNum = 3;
        for (int i = 0; i < guide.maxNodeNum; i++)
        {
            NewbieGuideNode node = Add<NewbieGuideNode>(panel.transform, "Node" + i);
            node.progress = i;
            Text(node.transform, "Step", "Guide step " + (i + 1) + " of " + guide.maxNodeNum);
            node.gameObject.SetActive(false);
            guide.nodeList.Add(node);
        }
        Set(guide, "panel", panel, "checkOnStart", true);
    }
}
