/*
 * Ranked standing: RankInfoUIPanel reads the player's PVPInfo and shows the rank icon, rank name
 * with a Roman sub-level, win rate, counts and one star per star held, adding one per frame.
 * PVPInfo moves between levels as stars are gained or lost, saves through DatabaseMgr after each
 * change, and serialises as level:star:total:victory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class RankInfoUIPanel : MonoBehaviour {
    public Sprite[] rankIcons;
    public Image rankIcon;
    public GameObject starImage;
    public Transform starlistRoot;
    public Text winRateText;
    public Text subLevelText;
    public Text victoryText;
    public Text totalText;
    void Start() {
        Refresh();
    }
    public void Refresh() {
        PVPInfo info = GameController.core.gameResources.PVPInfo;
        int rankIndex = info.level;
        // Levels above 23 share the last icon and rank name.
        rankIndex = Mathf.Clamp(rankIndex, 0, 23);

        rankIcon.sprite = rankIcons[rankIndex];
        // Level 6 gives sub-level 6 % 4 + 1 = 3, shown as III; above 24, level 26 gives 26 − 23 =
        // 3.
        int subLevel = (info.level) % 4 + 1;
        if (info.level > 24)
            subLevel = info.level - 23;
        subLevelText.text = DSTranslation.GetRankName(rankIndex) + " " + GameUtilities.IntToRoman(subLevel);
        if (info.total == 0) {
            winRateText.text = string.Empty;
        } else {
            winRateText.text = ((float)info.victroy / info.total * 100).ToString("f0") + "%";
        }
        victoryText.text = info.victroy.ToString();
        totalText.text = info.total.ToString();
        StartCoroutine(CreateStarList());
    }
    IEnumerator CreateStarList() {
        // The result includes the root itself, which is skipped so that only the old stars are
        // destroyed.
        Transform[] children = starlistRoot.GetComponentsInChildren<Transform>();
        for (int i = 0; i < children.Length; i++) {
            if (children[i] != starlistRoot) {
                Destroy(children[i].gameObject);
            }
        }
        for (int i = 0; i < GameController.core.gameResources.PVPInfo.star; i++) {
            GameObject star = Instantiate(starImage);
            star.transform.SetParent(starlistRoot);
            star.transform.localScale = Vector3.one;
            yield return new WaitForEndOfFrame();
        }
    }
}
public class PVPInfo {
    public int victroy;
    public int total;
    public int level;
    public int star;
    public void AddStar(int star) {
        this.star += star;
        // With 4 stars, gaining 1 makes 5, which moves up one level and restarts at 1 star.
        if (this.star > 4) {
            level++;
            this.star = 1;
        }
        Save();
    }
    public void MinusStar(int star) {
        if (level == 0 && this.star == 0) {
            Save();
            return;
        }
        if (this.star >= 0) {
            this.star -= star;
        }
        // At level 3 with 0 stars, losing 1 gives −1, so the level drops to 2 with 4 stars.
        if (this.star < 0 && level > 0) {
            level--;
            this.star = 4;
        }
        Save();
    }
    public override string ToString() {
        return level + ":" + star + ":" + total + ":" + victroy;
    }
    public void Load() {
        dscore.DatabaseMgr.LoadPVPInfo(this);
    }
    public void Save() {
        dscore.DatabaseMgr.SavePVPInfo(this);
    }
}
