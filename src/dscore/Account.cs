/*
 * Holds a player's account record as public fields that Base saves and loads by reflection:
 * timestamps, experience and level, currencies, ranking counts, icon and tutorial progress. AddExp
 * turns experience into levels through AddLevel, which raises level-change events. onDestroy
 * stamps the last time and saves. _loadFromDict runs Base's reflective load, then reassigns each
 * known key with explicit conversions.
 */
using UnityEngine;
using System.Collections.Generic;

namespace dscore
{
    public class Account: Base
    {
        public long regtime = 0;
        public long lasttime = 0;
        public long clearTime = 0;
        public int exp = 0;
        public int expMax;
        public string userId;
        public string nickName = "";
        public string password;
        public int level;
        public int vipLevel = 0;
        public int money = 0;
        public int oil = 0;
        public int iron = 0;
        public int rare = 0;
        public int gold = 0;
        public int rank;
        public int rankCount = 0;
        public int winCount = 0;
        public int icon;
        public int guideProgress = 0;
        public int currCommand = 0;
        
        public Account()
        {
        }
        
        /// <summary>
        /// Carries overflow across several levels in one call, and after each level sets the
        /// threshold to 90 times the new level. Example: at level 2 with expMax 180 and exp 170,
        /// AddExp(50) gives 220. That becomes exp 40, level 3 and expMax 270, and the loop stops.
        /// </summary>
        public void AddExp(int exp)
        {
            this.exp += exp;
            while (this.exp >= expMax)
            {
                this.exp -= expMax;
                AddLevel(1);
                expMax = 90 * level;
            }
        }

        /// <summary>
        /// Each call fires one outgoing event carrying this account and one incoming analytics
        /// event carrying the new level. AddExp passes 1 per level gained, so a multi-level gain
        /// fires one pair per level.
        /// </summary>
        public void AddLevel(int level)
        {
            this.level += level;
            EventModule.fireOut("onPlayerLevelChanged", this);
            EventModule.fireIn("analyticsSetLevel", this.level);
        }

        /// <summary>
        /// Records the last time and saves after the base hook, so changes made since
        /// CoreLogic.process last saved are written out.
        /// </summary>
        public override void onDestroy()
        {
            base.onDestroy();
            lasttime = Time.time;
            writeToDB();
        }
        /// <summary>
        /// Runs Base's reflective load first, then reassigns each known key itself. A missing key
        /// leaves that field unchanged.
        /// </summary>
        public void _loadFromDict(Dictionary<string, object> dict)
        {
            loadFromDict(dict);

            // Timestamps go through ToString and long.Parse, so any numeric type the row stores
            // for them is accepted.
            if(dict.ContainsKey("v_regtime"))
            {
                regtime = long.Parse(dict["v_regtime"].ToString());
            }
            if(dict.ContainsKey("v_lasttime"))
            {
                lasttime = long.Parse(dict["v_lasttime"].ToString());
            }
            if(dict.ContainsKey("v_cleartime"))
            {
                clearTime = long.Parse(dict["v_cleartime"].ToString());
            }
            if(dict.ContainsKey("v_exp"))
            {
                exp = (int)dict["v_exp"];
            }
            if(dict.ContainsKey("v_expMax"))
            {
                expMax = (int)dict["v_expMax"];
            }
            if(dict.ContainsKey("v_userId"))
            {
                userId = (string)dict["v_userId"];
            }
            if(dict.ContainsKey("v_nickName"))
            {
                // A DBNull nickname becomes an empty string instead of being cast.
                nickName = dict["v_nickName"] is System.DBNull? string.Empty : (string)dict["v_nickName"];
            }
            if(dict.ContainsKey("v_password"))
            {
                password = (string)dict["v_password"];
            }
            if(dict.ContainsKey("v_level"))
            {
                level = (int)dict["v_level"];
            }
            if(dict.ContainsKey("v_vipLevel"))
            {
                vipLevel = (int)dict["v_vipLevel"];
            }
            if(dict.ContainsKey("v_money"))
            {
                money = (int)dict["v_money"];
            }
            if(dict.ContainsKey("v_oil"))
            {
                oil = (int)dict["v_oil"];
            }
            if(dict.ContainsKey("v_iron"))
            {
                iron = (int)dict["v_iron"];
            }
            if(dict.ContainsKey("v_rare"))
            {
                rare = (int)dict["v_rare"];
            }
            if(dict.ContainsKey("v_gold"))
            {
                gold = (int)dict["v_gold"];
            }
            if(dict.ContainsKey("v_rank"))
            {
                rank = (int)dict["v_rank"];
            }
            if(dict.ContainsKey("v_rankCount"))
            {
                rankCount = (int)dict["v_rankCount"];
            }
            if(dict.ContainsKey("v_winCount"))
            {
                winCount = (int)dict["v_winCount"];
            }
            if(dict.ContainsKey("v_icon"))
            {
                icon = (int)dict["v_icon"];
            }
            if(dict.ContainsKey("v_guideProgress"))
            {
                guideProgress = (int)dict["v_guideProgress"];
            }
        }
    }
}
