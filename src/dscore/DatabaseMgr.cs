/*
 * Reads and writes game save data and configuration tables kept in SQLite files under Unity's
 * persistent data path. The lowercase helpers pass calls to one shared DBHelper, which open() must
 * connect first; the DBID counter and the AUTOLOAD registry are built on top of them. Every other
 * method calls GetDB to open a new SQliteHelper on "PlayerData" (player progress) or "MainData"
 * (cost and rate tables), runs SQL built by string concatenation, reads columns by position and
 * closes the connection. Many of them store that helper in the shared static field db. Some write
 * paths then refresh GameController.core.gameResources, the PlayerUI or show a Dialog.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using LitJson;

// 这个类负责数据库操作,请不要直接修改这里，小心潘多拉魔盒将要打开
namespace dscore
{
    /// <summary>
    /// All members are static, so every caller shares the DBHelper and the db helper field below.
    /// </summary>
    public class DatabaseMgr
    {
        /// <summary>
        /// Single connection used by the lowercase generic methods; open() must run before any of
        /// them and close() releases it.
        /// </summary>
        private static DBHelper dbHelper = new DBHelper();

        /// <summary>
        /// Instances hold no state; every operation is reached through the static members.
        /// </summary>
        public DatabaseMgr()
        {
        }

        /// <summary>
        /// The bare name is turned into a file path first, e.g. "Save" becomes persistentDataPath +
        /// "/Save.db".
        /// </summary>
        public static void open(string database)
        {
            dbHelper.OpenConnection(getPath(database));
        }

        public static void close()
        {
            dbHelper.Close();
        }

        public static bool hasTable(string table)
        {
            return dbHelper.HasTable(table);
        }

        /// <summary>
        /// Callers in this class pass the same dictionary they go on to insert, so the new table's
        /// columns match the rows written to it.
        /// </summary>
        public static void createTable(string table, Dictionary<string, object> datas)
        {
            dbHelper.CreateTable(table, datas);
        }

        public static void insertInto(string table, Dictionary<string, object> datas)
        {
            dbHelper.InsertInto(table, datas);
        }

        /// <summary>
        /// cols limits which columns come back in each result dictionary.
        /// </summary>
        public static List<Dictionary<string, object>> queryTable(string table, params string[] cols)
        {
            return dbHelper.QueryTable(table, cols);
        }

        /// <summary>
        /// matchs holds column/value pairs that a row must match to be returned.
        /// </summary>
        public static List<Dictionary<string, object>> queryTable(string table, Dictionary<string, object> matchs)
        {
            return dbHelper.QueryTable(table, matchs);
        }

        public static List<Dictionary<string, object>> queryTable(string table, Dictionary<string, object> matchs, params string[] cols)
        {
            return dbHelper.QueryTable(table, matchs, cols);
        }

        public static List<Dictionary<string, object>> queryFullTable(string table)
        {
            return dbHelper.QueryFullTable(table);
        }

        /// <summary>
        /// matchs picks the rows to change and datas supplies the new column values.
        /// </summary>
        public static void updateTable(string table, Dictionary<string, object> matchs, Dictionary<string, object> datas)
        {
            dbHelper.UpdateTable(table, matchs, datas);
        }

        public static void deleteFrom(string table, Dictionary<string, object> matchs)
        {
            dbHelper.DeleteFrom(table, matchs);
        }

        /// <summary>
        /// Per-table counter kept in the DBID table, one row per tableName. First call for a name
        /// finds no row, inserts dbid 1 and returns 1; the next call reads 1, bumps it to 2, writes
        /// it back and returns 2. Needs open() to have run.
        /// </summary>
        public static long getDBID(string tableName)
        {
            long dbid = 1;
            Dictionary<string, object> datas = new Dictionary<string, object>();
            datas.Add("tableName", tableName);
            datas.Add("dbid", dbid);

            // The DBID table is created lazily, with the first row's dictionary as its column
            // template.
            if (!hasTable("DBID"))
            {
                createTable("DBID", datas);
            }

            Dictionary<string, object> matchs = new Dictionary<string, object>();
            matchs.Add("tableName", tableName);
            List<Dictionary<string, object>> results = queryTable("DBID", matchs, "dbid");

            if (results.Count > 0)
            {
                // Going through ToString lets the parse work whatever numeric type the reader
                // hands back for the column.
                dbid = long.Parse(results[0]["dbid"].ToString());
                dbid++;
                // datas still holds the same tableName, so the update only rewrites the counter
                // for the matched row.
                datas["dbid"] = dbid;
                updateTable("DBID", matchs, datas);
            }
            else
            {
                insertInto("DBID", datas);
            }
            return dbid;
        }

        /// <summary>
        /// Records a (type, dbid) pair in AUTOLOAD once; the query matches on both columns, so a
        /// pair already present is not inserted a second time.
        /// </summary>
        public static void writeToAutoLoad(string type, long dbid)
        {
            Dictionary<string, object> datas = new Dictionary<string, object>();
            datas.Add("type", type);
            datas.Add("dbid", dbid);

            string tableName = "AUTOLOAD";
            // Creates AUTOLOAD on first use with this pair as the column template.
            if (!hasTable(tableName))
            {
                createTable(tableName, datas);
            }

            List<Dictionary<string, object>> results = dbHelper.QueryTable(tableName, datas);
            if (results.Count == 0)
            {
                insertInto(tableName, datas);
            }
        }

        /// <summary>
        /// Deletes the rows matching this (type, dbid) pair from AUTOLOAD.
        /// </summary>
        public static void removeFromAutoLoad(string type, long dbid)
        {
            Dictionary<string, object> matchs = new Dictionary<string, object>();
            matchs.Add("type", type);
            matchs.Add("dbid", dbid);

            string tableName = "AUTOLOAD";
            // Creating the table when missing lets the delete below run against an existing table;
            // a fresh table simply matches no rows.
            if (!hasTable(tableName))
            {
                createTable(tableName, matchs);
            }
            dbHelper.DeleteFrom(tableName, matchs);
        }

        /// <summary>
        /// Returns every AUTOLOAD row; unlike the two methods above it does not create the table
        /// first.
        /// </summary>
        public static List<Dictionary<string, object>> getAutoLoadList()
        {
            string tableName = "AUTOLOAD";
            return dbHelper.QueryFullTable(tableName);
        }

        #region Player
        /// <summary>
        /// Shared helper slot reassigned by nearly every method below; each method closes it before
        /// returning, so calls must not overlap.
        /// </summary>
        static SQliteHelper db;
        /// <summary>
        /// Fills info from the Player row, column by column: 0 register time, 1 offline time, 2
        /// clearing time, 3 current command, 4 level, 5 name, 6 vip, 7 exp, 8 exp limit, 9 user id,
        /// 10 icon. An empty time column falls back to Time.time.
        /// </summary>
        internal static Account GetPlayerInfo(Account info)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from Player");
            string str = db.GetValue_m(0);
            if (str != string.Empty)
            {
                info.regtime = long.Parse(str);
            }
            else
            {
                info.regtime = Time.time;
            }
            str = db.GetValue_m(1);
            if (str != string.Empty)
            {
                info.lasttime = long.Parse(str);
            }
            else
            {
                info.lasttime = Time.time;
            }
            str = db.GetValue_m(2);
            if (str != string.Empty)
            {
                info.clearTime = long.Parse(str);
            }
            else
            {
                info.clearTime = Time.time;
            }
            // Column 3 goes to the global account's currCommand rather than to the info object
            // passed in.
            GameController.core.account.currCommand = db.GetInt(3);
            info.level = db.GetInt(4);
            info.nickName = db.GetValue_m(5);
            info.vipLevel = db.GetInt(6);
            info.exp = db.GetInt(7);
            info.expMax = db.GetInt(8);
            info.userId = db.GetValue_m(9);
            // A stored id of "0" gets a new GUID; it only reaches the database when SavePlayerInfo
            // later writes info.userId.
            if (info.userId.Equals("0"))
                info.userId = System.Guid.NewGuid().ToString();
            info.icon = db.GetInt(10);
            db.CloseSqliteConnection();
            return info;
        }

        /// <summary>
        /// The update has no where clause, so it rewrites every row of Player. Every value is
        /// quoted, and text fields go through EscapeSql first, e.g. a'b is written as a''b.
        /// currCommand, read at column 3 above, is not written here.
        /// </summary>
        internal static void SavePlayerInfo(Account info)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string sql = "update 'Player' set registerTime = '" + info.regtime + "',";
            sql += "offlineTime = '" + info.lasttime + "',";
            sql += "clearingTime = '" + info.clearTime + "',";
            sql += "level = '" + info.level + "',";
            sql += "currentExp = '" + info.exp + "',";
            sql += "expLimit = '" + info.expMax + "',";
            sql += "name = '" + EscapeSql(info.nickName) + "',";
            sql += "id = '" + EscapeSql(info.userId) + "',";
            sql += "vip = '" + info.vipLevel + "',";
            sql += "iconCode = '" + info.icon + "'";
            db.ExecuteQuery(sql);
            db.CloseSqliteConnection();
        }
        #endregion

        #region Character

        /// <summary>
        /// Reads column 0 of the matching CharacterInfo row with int.Parse, so text that is not an
        /// integer raises FormatException.
        /// </summary>
        internal static int GetCharacterNum(int id)
        {
            int num = 0;
            db = DatabaseMgr.GetDB("PlayerData");
            SqliteDataReader reader = db.ExecuteQuery("select num from CharacterInfo where id=" + id);
            num = int.Parse(db.GetValue(reader, 0));
            db.CloseSqliteConnection();
            return num;
        }

        /// <summary>
        /// Overwrites the stored count; callers that want to add must read it first with
        /// GetCharacterNum.
        /// </summary>
        internal static void SetCharacterNum(int id, int num)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update CharacterInfo set num=" + num + " where id=" + id);
            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Maps one CharacterInfo row onto info by column index (name 1, level 2, move speed 3,
        /// enhance levels 6-8, hp 15, CD 18, ratios 19-24, active flag 25, num 26, intro 27). The
        /// local dbHelper here hides the static DBHelper field of the same name.
        /// </summary>
        internal static BaseInfo GetCharacterInfo(BaseInfo info)
        {
            SQliteHelper dbHelper = GetDB("PlayerData");
            SqliteDataReader reader = dbHelper.ExecuteQuery("select * from CharacterInfo where id=" + info.id);
            info.id = int.Parse(dbHelper.GetValue(reader, 0));//id
            info._name = dbHelper.GetValue(reader, 1);//name
            info.intro = dbHelper.GetValue(reader, 27);//intro
            info.level = int.Parse(dbHelper.GetValue(reader, 2)); ;//level

            info.attEnLv = int.Parse(dbHelper.GetValue(reader, 6));
            info.defEnLv = int.Parse(dbHelper.GetValue(reader, 7));
            info.hpEnLv = int.Parse(dbHelper.GetValue(reader, 8));

            info.CD = float.Parse(dbHelper.GetValue(reader, 18));
            info.num = int.Parse(dbHelper.GetValue(reader, 26));
            info.expendOilNum = int.Parse(dbHelper.GetValue(reader, 16));
            info.expendPeopleNum = int.Parse(dbHelper.GetValue(reader, 17));

            info.hp = float.Parse(dbHelper.GetValue(reader, 15));
            info.baseDamage = float.Parse(dbHelper.GetValue(reader, 9));
            info.baseDefence = float.Parse(dbHelper.GetValue(reader, 13));
            info.attackDistance = float.Parse(dbHelper.GetValue(reader, 11));
            info.baseAttribute.attackRate = float.Parse(dbHelper.GetValue(reader, 12));
            info.baseAttribute.moveSpeed = float.Parse(dbHelper.GetValue(reader, 3));
            info.rotSpeed = float.Parse(dbHelper.GetValue(reader, 4));
            info.scanRadius = float.Parse(dbHelper.GetValue(reader, 5));

            info.hpLvRatio = float.Parse(dbHelper.GetValue(reader, 19));
            info.attLvRatio = float.Parse(dbHelper.GetValue(reader, 21));
            info.defLvRatio = float.Parse(dbHelper.GetValue(reader, 23));

            info.hpEnRatio = float.Parse(dbHelper.GetValue(reader, 20));
            info.attEnRatio = float.Parse(dbHelper.GetValue(reader, 22));
            info.defEnRatio = float.Parse(dbHelper.GetValue(reader, 24));

            // Column 14 is read through GetValue_m rather than the reader, like the active flag
            // just below.
            info.defenceType = int.Parse(dbHelper.GetValue_m(14));

            string actStr = dbHelper.GetValue_m(25);

            // Only the exact text "1" marks the unit active; any other value, empty included, sets
            // false.
            if (actStr == "1")
            {
                info.activateState = true;
            }
            else
            {
                info.activateState = false;
            }

            dbHelper.CloseSqliteConnection();
            // init runs after every field is filled and the connection is closed, so anything it
            // derives sees the loaded values.
            info.init();
            return info;
        }

        /// <summary>
        /// Single-column lookup by id; the text is returned unparsed.
        /// </summary>
        internal static string GetCharacterName(int id)
        {
            string str = string.Empty;
            db = DatabaseMgr.GetDB("PlayerData");
            SqliteDataReader reader = db.ExecuteQuery("select name from CharacterInfo where id=" + id);
            str = db.GetValue(reader, 0);
            db.CloseSqliteConnection();
            return str;
        }

        internal static string GetCharacterIntro(int id)
        {
            string str = string.Empty;
            db = DatabaseMgr.GetDB("PlayerData");
            SqliteDataReader reader = db.ExecuteQuery("select intro from CharacterInfo where id=" + id);
            str = db.GetValue(reader, 0);
            db.CloseSqliteConnection();
            return str;
        }

        #endregion

        #region Commander

        /// <summary>
        /// Builds an empty Commander, sets only its id, and lets SetCommanderInfo load the
        /// remaining fields by that id.
        /// </summary>
        internal static Commander GetCommanderInfo(int id)
        {
            Commander commander = new Commander();
            commander.info.id = id;

            SetCommanderInfo(commander);

            return commander;
        }

        /// <summary>
        /// Fills commander.info from its Commander row: 0 id, 1 name, 2 level, 3 skills text, 4
        /// description, 5 active flag, 6 army text.
        /// </summary>
        internal static void SetCommanderInfo(Commander commander)
        {
            SQliteHelper dbHelper = GetDB("PlayerData");
            dbHelper.ExecuteQuery("select * from Commander where id = " + commander.info.id);
            commander.info.id = int.Parse(dbHelper.GetValue(dbHelper.dbReader, 0));//id
            commander.info._name = dbHelper.GetValue(dbHelper.dbReader, 1);//name
            commander.info.level = int.Parse(dbHelper.GetValue(dbHelper.dbReader, 2));//level
            commander.info.des = dbHelper.GetValue(dbHelper.dbReader, 4);//des
            commander.info.skillsStr = dbHelper.GetValue(dbHelper.dbReader, 3);//skills
            commander.info.armyStr = dbHelper.GetValue_m(6);//army    

            string actStr = dbHelper.GetValue(dbHelper.dbReader, 5);
            // Only "1" sets the flag; any other value leaves activateState as it already was.
            if (actStr == "1")
            {
                commander.info.activateState = true;//activate
            }
            dbHelper.CloseSqliteConnection();
        }

        /// <summary>
        /// Writes the active flag, closes the connection, then takes the display name from the
        /// in-memory gameResources for the message.
        /// </summary>
        internal static void ActivateCommander(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update Commander set activateSt = '1' where id = " + id);
            db.CloseSqliteConnection();

            string name = GameController.core.gameResources.GetCommanderInfo(id)._name;
            string message = "Commander " + name + " is activated";

            Dialog.ShowMessagePane("Activate", message);
        }

        /// <summary>
        /// Read-increment-write inside one connection, e.g. stored level 3 becomes 4; the name for
        /// the message again comes from gameResources.
        /// </summary>
        internal static void UpgradeCommanderLevel(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select level from Commander where id = " + id);
            int lv = int.Parse(db.GetValue(db.dbReader, 0));
            lv++;
            db.ExecuteQuery("update Commander set level = " + lv + " where id = " + id);
            db.CloseSqliteConnection();
            string name = GameController.core.gameResources.GetCommanderInfo(id)._name;
            string message = "Commander " + name + " upgrade success";
            Dialog.ShowMessagePane("Upgrade", message);
        }

        #endregion

        #region CharacterItem

        /// <summary>
        /// Sets the active column of the CharacterInfo row, then logs and shows the same message.
        /// </summary>
        internal static void ActivateCharacter(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update CharacterInfo set active = '1' where id = " + id);
            db.CloseSqliteConnection();

            string name = GameController.core.gameResources.GetCharacterItem(id).info._name;

            string message = "Unit " + name + " activate success";
            Debug.Log(message);
            Dialog.ShowMessagePane("Activate", message);
        }

        /// <summary>
        /// Same read-increment-write as the commander version, but the result is only logged, with
        /// no dialog.
        /// </summary>
        internal static void UpgradeCharacterLevel(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select level from CharacterInfo where id = " + id);
            int lv = int.Parse(db.GetValue_m(0));
            lv++;
            db.ExecuteQuery("update CharacterInfo set level = " + lv + " where id = " + id);
            db.CloseSqliteConnection();

            string name = GameController.core.gameResources.GetCharacterItem(id).info._name;

            string message = "Unit " + name + "upgrade success";
            Debug.Log(message);
        }

        #endregion

        #region Cost
        /// <summary>
        /// Looks up the CommanderCost row for the commander's current level. int.TryParse writes 0
        /// into any cost field whose column does not parse, so a missing row yields zero costs
        /// before info.Init runs.
        /// </summary>
        internal static CommanderInfo GetActCommCost(CommanderInfo info)
        {
            db = DatabaseMgr.GetDB("MainData");
            db.ExecuteQuery("select * from CommanderCost where lv = " + info.level);
            int.TryParse(db.GetValue(db.dbReader, 1), out info.expend.oil);//oil
            int.TryParse(db.GetValue(db.dbReader, 2), out info.expend.iron);//iron
            int.TryParse(db.GetValue(db.dbReader, 3), out info.expend.rare);//rare
            int.TryParse(db.GetValue(db.dbReader, 4), out info.expend.money);//money
            info.costObjectStr = db.GetValue(db.dbReader, 5);//expObj
            info.Init();
            db.CloseSqliteConnection();
            return info;
        }

        /// <summary>
        /// Table name comes from the item type plus "Cost" when making or "Cost_Up" when upgrading,
        /// e.g. type Tank gives TankCost or TankCost_Up; the row is chosen by the item's current
        /// level.
        /// </summary>
        internal static BaseAsset GetCharacterCost(CharacterItem item, bool isMake)
        {
            db = DatabaseMgr.GetDB("MainData");
            string tableName = isMake ? item.type + "Cost" : item.type + "Cost_Up";

            db.ExecuteQuery("select * from " + tableName + " where lv = " + item.info.level);

            // Column 0 is parsed only as a check that a row exists; on failure the connection is
            // closed and default(BaseAsset) is returned with expendObjList left untouched.
            if (!int.TryParse(db.GetValue_m(0), out item.expendRes.oil))
            {
                db.CloseSqliteConnection();
                return default(BaseAsset);
            }

            // Overwrites the oil value left by the existence check above with the real cost in
            // column 1.
            item.expendRes.oil = int.Parse(db.GetValue(db.dbReader, 1));//emergy
            item.expendRes.iron = int.Parse(db.GetValue(db.dbReader, 2));//material
            item.expendRes.rare = int.Parse(db.GetValue(db.dbReader, 3));//silicon
            item.expendRes.money = int.Parse(db.GetValue(db.dbReader, 4));//money
            item.expendObjList.Clear();

            // Object costs are stored as "id,num;" pairs: "3,2;7,1" yields two DSObject entries,
            // with names copied from gameResources. Empty entries, such as after a trailing ";",
            // are skipped.
            string objStr = db.GetValue(db.dbReader, 5);//expObj
            string[] objs = objStr.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < objs.Length; i++)
            {
                string[] kv = objs[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int id = int.Parse(kv[0]);
                int num = int.Parse(kv[1]);

                DSObject obj = new DSObject(id, num);
                obj._name = GameController.core.gameResources.GetObject(id)._name;
                item.expendObjList.Add(obj);
            }
            db.CloseSqliteConnection();
            // The returned cost is also left on item.expendRes for the caller.
            return item.expendRes;
        }

        #endregion

        #region Map

        /// <summary>
        /// Marks the map active in MapConfig, then raises the stored growth rates by a fixed
        /// BaseAsset through AddBaseGrowAsset.
        /// </summary>
        internal static void ActivateMap(int id)
        {
            VersionChecker checker = new VersionChecker();
            SQliteHelper dbHelper = GetDB("PlayerData");

            dbHelper.ExecuteQuery("update MapConfig set state = 1 where id=" + id);

            dbHelper.CloseSqliteConnection();
            BaseAsset baseAsset = new BaseAsset(0, 0, 120, 0, 0);
            AddBaseGrowAsset(baseAsset);
            Debug.Log(id + " map activate successful");
        }

        /// <summary>
        /// Stores the building level for the map in MapConfig, adds info to the growth rates and
        /// shows a confirmation.
        /// </summary>
        internal static void CreateMapBuilding(int id, int level, BaseAsset info)
        {
            db = DatabaseMgr.GetDB("PlayerData");

            db.ExecuteQuery("update MapConfig set building = " + level + " where id=" + id);
            db.CloseSqliteConnection();

            AddBaseGrowAsset(info);

            string message = level + " mine build succeeded";

            Dialog.ShowMessagePane("Build", message);
        }
        #endregion

        #region DSAsset

        //将产出加入用户数据库
        internal static void AddBaseGrowAsset(BaseAsset asset)
        {
            // Current rates are read first; GetAssetGrowState opens and closes db itself, so it
            // has finished before db is reassigned below. E.g. a money rate of 50 plus an asset of
            // 20 writes 70.
            BaseAsset currState = GetAssetGrowState();

            BaseAsset saveAsset = currState + asset;

            db = DatabaseMgr.GetDB("PlayerData");
            // No where clause: every row of Asset receives the new rates.
            string sql = "update Asset set moneyGrowthRate = " + saveAsset.money + ",";
            sql += "oilGrowthRate = " + saveAsset.oil + ",";
            sql += "ironGrowthRate = " + saveAsset.iron + ",";
            sql += "rareGrowthRate = " + saveAsset.rare;
            db.ExecuteQuery(sql);
            db.CloseSqliteConnection();

            // The in-memory resources and the UI growth text are refreshed only after the database
            // write, so both show the stored totals.
            GameController.core.gameResources.RefreshAsset();

            PlayerUI ui = PlayerUI.instance;
            if (ui != null)
            {
                ui.RefreshGrowDes();
            }
            Debug.Log("output add：" + asset);
        }

        /// <summary>
        /// Growth rates sit in Asset columns 5-8 (money, oil, iron, rare); gold is not part of the
        /// growth state.
        /// </summary>
        internal static BaseAsset GetAssetGrowState()
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from Asset");
            BaseAsset asset = new BaseAsset();
            asset.money = db.GetInt(5);

            asset.oil = db.GetInt(6);

            asset.iron = db.GetInt(7);

            asset.rare = db.GetInt(8);

            db.CloseSqliteConnection();
            return asset;
        }

        /// <summary>
        /// Stored amounts sit in Asset columns 0-3 (money, oil, iron, rare), with gold at column 9.
        /// </summary>
        internal static BaseAsset GetBaseAsset()
        {
            BaseAsset asset = new BaseAsset();
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from Asset");
            asset.money = db.GetInt(0);//money

            asset.oil = db.GetInt(1);//oil

            asset.iron = db.GetInt(2);//iron

            asset.rare = db.GetInt(3);//rare

            asset.gold = db.GetInt(9);//gold

            db.CloseSqliteConnection();
            return asset;
        }


        /// <summary>
        /// Adds a delta to the stored amounts: reads the current values, sums them, clamps and
        /// writes all five back. A negative delta from ExpendBaseAsset lowers the amounts, with the
        /// floor at 0.
        /// </summary>
        internal static void AddBaseAsset(BaseAsset asset)
        {
            BaseAsset currAsset = DatabaseMgr.GetBaseAsset();
            asset += currAsset;
            asset = Clamp(asset);
            db = DatabaseMgr.GetDB("PlayerData");
            string sql = "update Asset set money = " + asset.money + ",";
            sql += "oil = " + asset.oil + ",";
            sql += "iron = " + asset.iron + ",";
            // Gold is written without passing through a limit, since Clamp leaves it unchanged.
            sql += "gold = " + asset.gold + ",";
            sql += "rare = " + asset.rare;
            db.ExecuteQuery(sql);
            db.CloseSqliteConnection();

            GameController.core.gameResources.RefreshAsset();

            PlayerUI ui = PlayerUI.instance;
            if (ui != null)
            {
                ui.RefreshBaseDes();
            }
        }

        /// <summary>
        /// Caps grow with account level L: money is held to 0..(100 + 10L) * 10000, the other three
        /// to 0..(10 + 10L) * 10000. At L = 5 that is 1,500,000 money and 600,000 of each other
        /// resource.
        /// </summary>
        private static BaseAsset Clamp(BaseAsset info)
        {
            info.money = Mathf.Clamp(info.money, 0, (100 + GameController.core.account.level * 10) * 10000);
            info.iron = Mathf.Clamp(info.iron, 0, (10 + GameController.core.account.level * 10) * 10000);
            info.oil = Mathf.Clamp(info.oil, 0, (10 + GameController.core.account.level * 10) * 10000);
            info.rare = Mathf.Clamp(info.rare, 0, (10 + GameController.core.account.level * 10) * 10000);

            return info;
        }

        /// <summary>
        /// Spending is adding the negated cost, e.g. a cost of 300 money against 1000 stored leaves
        /// 700.
        /// </summary>
        internal static void ExpendBaseAsset(BaseAsset asset)
        {
            asset = -asset;
            DatabaseMgr.AddBaseAsset(asset);
        }

        /// <summary>
        /// Both the database and table names go into the file path and the SQL unchanged; the count
        /// is read from column 0.
        /// </summary>
        internal static int GetTableCount(string database, string table)
        {
            db = DatabaseMgr.GetDB(database);
            db.ExecuteQuery("select count(*) from " + table);
            int count = db.GetInt(0);
            db.CloseSqliteConnection();
            return count;
        }

        /// <summary>
        /// ResBuildingCost columns 1-4 give iron, rare, money and gold; oil keeps whatever the
        /// BaseAsset constructor set.
        /// </summary>
        internal static BaseAsset GetBuildingCost(int level)
        {
            BaseAsset info = new BaseAsset();
            db = DatabaseMgr.GetDB("MainData");
            db.ExecuteQuery("select * from ResBuildingCost where level=" + level);
            info.iron = db.GetInt(1);//material

            info.rare = db.GetInt(2);//silicon

            info.money = db.GetInt(3);//money

            info.gold = db.GetInt(4);//gold

            db.CloseSqliteConnection();
            return info;
        }

        #endregion

        #region CharacterMaker

        /// <summary>
        /// The queue is serialized as "id,num;" per item, e.g. items (5,3) and (8,1) give
        /// "5,3;8,1;", which LoadCharacterMaker splits back apart.
        /// </summary>
        internal static void SaveCharacterMaker(CharacterMake maker, bool saveTime)
        {
            string queueStr = string.Empty;
            foreach (var item in maker.GetMakeItemList())
            {
                queueStr += item.id + "," + item.num + ";";
            }
            string activeStr = "0";
            if (maker.activate)
                activeStr = "1";

            db = DatabaseMgr.GetDB("PlayerData");
            string nowStr = Time.time.ToString();
            string sql = "update CharacterMaker set queue ='" + queueStr + "'";
            // The clear time is updated only when asked, so saving a queue change alone keeps the
            // earlier timestamp.
            if (saveTime)
                sql += ",clearTime='" + nowStr + "'";
            sql += ",activate = '" + activeStr + "'";
            sql += " where id = " + maker.globalID;
            db.ExecuteQuery(sql);
            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Loads a maker's row by globalID: column 1 queue, 2 last clear time, 3 active flag, 4
        /// activation cost.
        /// </summary>
        internal static void LoadCharacterMaker(CharacterMake maker)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from CharacterMaker where id = " + maker.globalID);

            // A value in column 2 that long.TryParse cannot read falls back to the current
            // Time.time.
            if (!long.TryParse(db.GetValue_m(2), out maker.lastFinishTime))
            {
                maker.lastFinishTime = Time.time;
            }

            string queueStr = db.GetValue_m(1);

            // Entries are appended to the maker's existing list without clearing it, so the maker
            // passed in should start with an empty queue. Each item's make time comes from the
            // current CharacterItem definition, not from the database.
            if (!string.IsNullOrEmpty(queueStr))
            {
                string[] entries = queueStr.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var entry in entries)
                {
                    string[] parts = entry.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    int id = int.Parse(parts[0]);
                    int num = int.Parse(parts[1]);

                    int time = GameController.core.gameResources.GetCharacterItem(id).makeTime;
                    CharacterMake.MakeItem makeItem = new CharacterMake.MakeItem(id, num, time);
                    maker.GetMakeItemList().Add(makeItem);
                }
            }

            string actStr = db.GetValue_m(3);
            // Only "1" sets activate; any other value leaves it unchanged.
            if (actStr.Equals("1"))
                maker.activate = true;

            maker.activateCost = db.GetInt(4);

            db.CloseSqliteConnection();
        }

        #endregion

        #region others

        /// <summary>
        /// Sorts the caller's army list in place by unit id, then stores the ids as "id," each,
        /// e.g. units 9 and 4 give "4,9,".
        /// </summary>
        internal static void SaveCommanderArmy(Commander commander)
        {
            if (commander == null || commander.army == null) return;
            commander.army.Sort((CharacterItem c1, CharacterItem c2) =>
            {
                return c1.info.id - c2.info.id;
            });
            db = DatabaseMgr.GetDB("PlayerData");
            string data = string.Empty;
            for (int i = 0; i < commander.army.Count; i++)
            {
                data += commander.army[i].info.id + ",";
            }

            db.ExecuteQuery("update Commander set army = '" + data + "' where id = " + commander.info.id);
            db.CloseSqliteConnection();
            string message = "Commander " + commander.info._name + " confinguration is changed";
            Dialog.ShowMessagePane("Commander", message);
        }

        /// <summary>
        /// Skills are stored as "id,level;" per entry in list order, then a dialog is shown.
        /// </summary>
        internal static void SaveCommanderSkill(Commander commander)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string data = string.Empty;
            for (int i = 0; i < commander.skillinfoList.Count; i++)
            {
                data += commander.skillinfoList[i].id + "," + commander.skillinfoList[i].level + ";";
            }

            db.ExecuteQuery("update Commander set skills = '" + data + "' where id = " + commander.info.id);
            db.CloseSqliteConnection();
            string message = "Commander skill " + commander.info._name + " level +1";

            Dialog.ShowMessagePane("Commander", message);
        }
        #region CharacterEhUILabel

        /// <summary>
        /// The column is the enhance type name plus "Ehlevel", e.g. hp gives hpEhlevel. Light
        /// armour maps to defenseTyp 1 and any other armour to 2. The level read from the first
        /// matching row is incremented and written to every row with that defenseTyp, e.g. 2
        /// becomes 3 for all of them.
        /// </summary>
        internal static void UpgradeCharacterEhLevel(EnhanceType type, ArmourType armourType)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string lvName = type + "Ehlevel";

            string str = string.Empty;
            if (armourType == ArmourType.Light)
            {
                str = "1";
            }
            else
            {
                str = "2";
            }
            db.ExecuteQuery("select " + lvName + " from CharacterInfo where defenseTyp = " + str);
            int lv = int.Parse(db.GetValue_m(0));
            lv++;
            db.ExecuteQuery("update CharacterInfo set " + lvName + "=" + lv + " where defenseTyp = " + str);
            db.CloseSqliteConnection();

            string message = armourType + string.Empty + lvName + " has strengthened";

            Dialog.ShowMessagePane("Strengthen", message);
        }

        /// <summary>
        /// Uses the same column and defenseTyp mapping as the upgrade above and returns the level
        /// of the first matching row.
        /// </summary>
        internal static int GetCharacterEhLevel(EnhanceType type, ArmourType armourType)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string lvName = type + "Ehlevel";
            string str = string.Empty;
            if (armourType == ArmourType.Light)
            {
                str = "1";
            }
            else
            {
                str = "2";
            }

            db.ExecuteQuery("select " + lvName + " from CharacterInfo where defenseTyp = " + str);
            int lv = int.Parse(db.GetValue_m(0));
            db.CloseSqliteConnection();
            return lv;
        }

        /// <summary>
        /// Cost table name joins the armour prefix and the enhance type, e.g. Light with hp gives
        /// LightHpEhCost and any non-Light armour with att gives MachineAttEhCost.
        /// </summary>
        internal static BaseAsset GetCharacterEhExpend(CharacterEhUILabel label)
        {
            string typeName = string.Empty;
            if (label.type == ArmourType.Light)
            {
                typeName += "Light";
            }
            else
            {
                typeName += "Machine";
            }
            switch (label.ehType)
            {
                case EnhanceType.hp:
                    typeName += "HpEhCost";
                    break;
                case EnhanceType.def:
                    typeName += "DefEhCost";
                    break;
                case EnhanceType.att:
                    typeName += "AttEhCost";
                    break;
                default:
                    break;
            }
            db = DatabaseMgr.GetDB("MainData");
            // Cost is for the next level, so a label at level 2 reads the lv = 3 row.
            int nextLv = label.currentLevel + 1;
            db.ExecuteQuery("select * from " + typeName + " where lv = " + nextLv);
            BaseAsset expend = new BaseAsset();
            expend.oil = db.GetInt(1);
            expend.iron = db.GetInt(2);
            expend.rare = db.GetInt(3);
            expend.money = db.GetInt(4);
            // Besides the return value, the cost and the raw object-cost text (column 5) are
            // stored on the label.
            label.expend = expend;
            label.expendObjStr = db.GetValue_m(5);

            db.CloseSqliteConnection();
            return expend;
        }
        #endregion

        #region DSObject
        /// <summary>
        /// Clears the caller's list and reads Object rows by _index from 1 up to 511, one query
        /// each. The scan stops at the first index whose column 0 is not an integer, so a gap hides
        /// every row after it.
        /// </summary>
        internal static List<DSObject> GetAllObjList(List<DSObject> list)
        {
            list.Clear();
            db = DatabaseMgr.GetDB("PlayerData");
            int i = 1;
            while (i < 512)
            {
                db.ExecuteQuery("select * from Object where _index = " + i);
                i++;
                int index = 0;
                if (!int.TryParse(db.GetValue_m(0), out index))
                {
                    break;
                }
                DSObject obj = new DSObject();
                obj.id = db.GetInt(0);
                obj._name = db.GetValue_m(1);
                obj.describe = db.GetValue_m(2);
                obj.type = db.GetInt(3);
                obj.num = db.GetInt(4);
                obj.price_m = db.GetInt(5);
                obj.level = db.GetInt(6);
                // Integer division: a price_m of 250 gives price_g 2.
                obj.price_g = obj.price_m / 100;
                list.Add(obj);
            }
            db.CloseSqliteConnection();
            return list;
        }

        /// <summary>
        /// Read-then-write over two connections; a negative num subtracts, with no lower bound
        /// applied.
        /// </summary>
        internal static void AddObject(int id, int num)
        {
            int count = GetObjectNum(id);
            count += num;
            SetObjectNum(id, count);
        }

        internal static int GetObjectNum(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select num from Object where id = " + id);
            int num = db.GetInt(0);
            db.CloseSqliteConnection();
            return num;
        }

        internal static void SetObjectNum(int id, int num)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update Object set num=" + num + " where id=" + id);
            db.CloseSqliteConnection();
        }
        #endregion

        #region SkillInfo
        /// <summary>
        /// Fills a SkillInfo from its row by id. Duration and cd stay 0 when their columns do not
        /// parse.
        /// </summary>
        internal static SkillInfo GetSkillInfo(SkillInfo info)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from SkillInfo where id = " + info.id);

            info._name = db.GetValue_m(1);
            info.describe = db.GetValue_m(2);
            float.TryParse(db.GetValue_m(4), out info.duration);
            float.TryParse(db.GetValue_m(5), out info.cd);
            // The stored type is 1-based, so a stored 1 maps to the enum's first value.
            info.type = (SkillType)(db.GetInt(7) - 1);
            info.expend = db.GetInt(8);
            string str = db.GetValue_m(9);
            // Upper-cases the leading letter (and any other occurrence of that same letter) so the
            // text matches a TargetType member name; Enum.Parse throws if nothing matches.
            str = str.Replace(str[0], char.ToUpper(str[0]));
            info.targetType = (TargetType)Enum.Parse(typeof(TargetType), str);
            info.isActive = DSTranslation.GetSkillIsActive(info.type);

            db.CloseSqliteConnection();
            return info;
        }

        /// <summary>
        /// Reads the SkillLvupCost row for the skill's current level: column 1 money, column 2 a
        /// single "id,num" object cost, e.g. "12,3".
        /// </summary>
        internal static void GetSkillExpend(SkillGrid grid)
        {
            db = DatabaseMgr.GetDB("MainData");
            db.ExecuteQuery("select * from SkillLvupCost where lv = " + grid.info.level);
            int costMoney = db.GetInt(1);
            string[] objDes = db.GetValue_m(2).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int objId = int.Parse(objDes[0]);
            int objNum = int.Parse(objDes[1]);

            grid.expendRes.money = costMoney;
            // A copy of the catalogue object is taken so setting num does not change the shared
            // definition in gameResources.
            DSObject expendObj = new DSObject(GameController.core.gameResources.GetObject(objId));
            expendObj.num = objNum;
            grid.expentObj = expendObj;
            db.CloseSqliteConnection();
        }
        #endregion

        #region CameraPosition
        /// <summary>
        /// An orthographic size of 0 is treated as no saved view, leaving the camera where the
        /// scene put it.
        /// </summary>
        internal static void LoadCameraPosition(CameraPosition cam)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from CameraPosition where id = " + cam.id);

            float orthoSize = float.Parse(db.GetValue_m(2));
            if (orthoSize != 0)
            {
                Vector3 position = DSExtension.Parse(Vector3.zero, db.GetValue_m(1));
                cam.cam.transform.position = position;
                cam.cam.orthographicSize = orthoSize;
            }

            db.CloseSqliteConnection();
        }

        internal static void SaveCameraPosition(CameraPosition cam)
        {
            db = DatabaseMgr.GetDB("PlayerData");

            // The "R" format writes each vector component as round-trip text for
            // LoadCameraPosition to parse back; the size goes to the column named hight.
            db.ExecuteQuery("update CameraPosition set position = '" + cam.cam.transform.position.ToString("R") + "',"
                + "hight = '" + cam.cam.orthographicSize + "' where id=" + cam.id);
            db.CloseSqliteConnection();
        }
        #endregion

        #region ResMarket
        /// <summary>
        /// The row is picked by the resource kind's numeric value; columns 2 and 1 go to SetPrice
        /// in that order.
        /// </summary>
        internal static void SetMarketRate(ResUILabel label)
        {
            db = DatabaseMgr.GetDB("MainData");
            db.ExecuteQuery("select * from MarketRate where rowid = " + (int)label.resKind);
            label.SetPrice(float.Parse(db.GetValue_m(2)), float.Parse(db.GetValue_m(1)));
            db.CloseSqliteConnection();
        }

        internal static int GetResLimitByType(ResType kind)
        {
            db = DatabaseMgr.GetDB("MainData");
            // limit is quoted because LIMIT is a SQL keyword; the rowid here is the kind's value
            // plus one, e.g. kind 0 reads rowid 1.
            db.ExecuteQuery("select \"limit\" from MarketRate where rowid = " + ((int)kind + 1));
            int count = db.GetInt(0);
            db.CloseSqliteConnection();
            return count;
        }

        #endregion

        #region ObjShop

        /// <summary>
        /// Reads the shop row by id; if the refresh time fails to parse, DateTime.TryParse leaves
        /// lastRefreshTime at DateTime.MinValue.
        /// </summary>
        internal static void GetObjShopInfo(ObjShop objShop)
        {
            db = DatabaseMgr.GetDB("PlayerData");

            db.ExecuteQuery("select * from ObjShop where id = " + objShop.id);

            objShop.objListStr = db.GetValue_m(1);
            DateTime.TryParse(db.GetValue_m(2), out objShop.lastRefreshTime);

            string activateStr = db.GetValue_m(3);
            if (activateStr.Equals("1"))
                objShop.activate = true;
            else
                objShop.activate = false;

            objShop.activateCost = db.GetInt(4);

            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Both strings are escaped because they are written inside single-quoted literals.
        /// </summary>
        internal static void SaveObjShopInfo(int id, string lastRefreshTimeStr, string objListStr)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update ObjShop set currentList = '" + EscapeSql(objListStr) + "',lastRefreshTime = '" + EscapeSql(lastRefreshTimeStr) + "' where id = " + id);
            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Sets the shop's activateState flag; GetObjShopInfo reads this flag back as column 3.
        /// </summary>
        internal static void ActivateObjShop(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update ObjShop set activateState = '1' where id = " + id);

            db.CloseSqliteConnection();
        }
        #endregion

        #region Event
        /// <summary>
        /// Fills an event label from its row: 1 name, 2 description, 3 count, 5 max count, 6
        /// refresh time, 7 base map, 8 scene, 9 done flag, 10 bonus; column 4 (total count) is not
        /// read here.
        /// </summary>
        internal static void GetEventLabel(EventUILabel eventUI)
        {
            db = DatabaseMgr.GetDB("PlayerData");

            db.ExecuteQuery("select * from Events where id = " + eventUI.id);


            eventUI._name = db.GetValue_m(1);
            eventUI.describe = db.GetValue_m(2);
            eventUI.count = db.GetInt(3);
            eventUI.maxCount = db.GetInt(5);

            // A missing or unreadable time is set to just over a day before now.
            if (!DateTime.TryParse(db.GetValue_m(6), out eventUI.lastRefreshTime))
            {
                eventUI.lastRefreshTime = DateTime.Now - new TimeSpan(24, 0, 1);
            }
            eventUI.baseEventMapID = db.GetInt(7);
            eventUI.scene = db.GetInt(8);
            string str = db.GetValue_m(9);
            if (str == "1")
            {
                eventUI.done = true;
            }
            else
            {
                eventUI.done = false;
            }
            eventUI.bonus = db.GetInt(10);
            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Uses up one attempt and records one completion, e.g. count 3 and total 10 become 2 and
        /// 11; count has no lower bound here.
        /// </summary>
        internal static void FinishEvent(int id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from Events where id = " + id);
            int count = db.GetInt(3);
            int totalCount = db.GetInt(4);
            count--;
            totalCount++;
            db.ExecuteQuery("update Events set count = " + count + ",totalCount = " + totalCount + " where id = " + id);
            db.CloseSqliteConnection();
        }

        /// <summary>
        /// The time is written with DateTime.ToString in the current culture, the same form
        /// GetEventLabel parses back with DateTime.TryParse.
        /// </summary>
        internal static void SaveEvent(EventUILabel eventUILabel, bool saveTime)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string sql = "update Events set count = " + eventUILabel.count;

            if (saveTime)
            {
                sql += ",lastRefreshTime = '" + eventUILabel.lastRefreshTime.ToString() + "'";
            }

            if (eventUILabel.done)
            {
                sql += ",done = '1'";
            }
            else
            {
                sql += ",done = '0'";
            }
            sql += " where id = " + eventUILabel.id;
            db.ExecuteQuery(sql);

            db.CloseSqliteConnection();
        }

        #endregion
        #region PVP
        /// <summary>
        /// No where clause, so every PVP row is overwritten; the level field is stored in the rank
        /// column.
        /// </summary>
        internal static void SavePVPInfo(PVPInfo pvpInfo)
        {

            db = DatabaseMgr.GetDB("PlayerData");
            string sql = "update PVP set victroy = '" + pvpInfo.victroy + "',"
                + "total = '" + pvpInfo.total + "',"
                + "rank = '" + pvpInfo.level + "',"
                + "star = '" + pvpInfo.star + "'";

            db.ExecuteQuery(sql);
            db.CloseSqliteConnection();
        }
        /// <summary>
        /// Reads victories, total, rank and stars from columns 0-3 of the PVP table.
        /// </summary>
        internal static PVPInfo LoadPVPInfo(PVPInfo pvpInfo)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from PVP");
            pvpInfo.victroy = db.GetInt(0);
            pvpInfo.total = db.GetInt(1);
            pvpInfo.level = db.GetInt(2);
            pvpInfo.star = db.GetInt(3);
            db.CloseSqliteConnection();

            return pvpInfo;
        }
        #endregion

        #region DailyBonus

        /// <summary>
        /// The table is a parameter so the same code serves any bonus table with state, day and
        /// _index columns. The day stored is DateTime.Now as text.
        /// </summary>
        internal static void SetDailyBonusStatus(int index, bool state, bool setTime, string table)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string str = "0";
            if (state)
                str = "1";

            string sql = "update " + table + " set state = '" + str + "'";
            if (setTime)
            {
                sql += ",day = '" + DateTime.Now.ToString() + "'";
            }
            sql += " where _index = " + index;
            db.ExecuteQuery(sql);

            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Returns true only when column 2 of row _index 28 in the given table reads exactly "0".
        /// </summary>
        internal static bool CheckNewbieBonus(string table)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from " + table + " where _index = " + 28);
            string str = db.GetValue_m(2);

            db.CloseSqliteConnection();
            return str.Equals("0");
        }

        #endregion

        #region friends

        /// <summary>
        /// Bumps the requested index once for each existing friend that holds the current candidate
        /// value, e.g. existing 1 and 2 with a request of 1 insert at 3. Values go in as name, id,
        /// index.
        /// </summary>
        internal static void AddFriend(int index, string name, string id)
        {
            foreach (FriendInfo friend in GetFriendList())
                if (friend.index == index)
                    index++;
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("insert into Friends values ('" + EscapeSql(name) + "','" + EscapeSql(id) + "'," + index + ")");

            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Deletes every Friends row with this id.
        /// </summary>
        internal static void DeleteFriend(string id)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("delete from Friends where id = '" + EscapeSql(id) + "'");

            db.CloseSqliteConnection();
        }

        /// <summary>
        /// Probes _index values from 1 up to 256, skipping gaps, until as many friends as the table
        /// holds are found. E.g. rows at 1 and 3: count 2 sets the limit to 3; index 1 is found, 2
        /// is empty, 3 is found and the loop ends.
        /// </summary>
        internal static List<FriendInfo> GetFriendList()
        {
            int count = GetTableCount("PlayerData", "Friends");
            int i = 1;
            count++;
            int index = 0;
            List<FriendInfo> fList = new List<FriendInfo>();
            db = DatabaseMgr.GetDB("PlayerData");
            while (i < count)
            {
                index++;
                if (index > 256)
                    break;
                db.ExecuteQuery("select * from Friends where _index = '" + index + "'");
                // An empty first column is taken to mean no friend uses this index.
                if (db.GetValue_m(0).Equals(string.Empty) || (db.GetValue_m(0) == null))
                {
                }
                else
                {
                    i++;
                    // Columns are stored as name, id, index, so they are passed to FriendInfo as
                    // index, id, name.
                    FriendInfo info = new FriendInfo(db.GetInt(2), db.GetValue_m(1), db.GetValue_m(0));
                    fList.Add(info);
                }
            }
            db.CloseSqliteConnection();
            return fList;
        }

        /// <summary>
        /// Renames every Friends row with this id.
        /// </summary>
        internal static void ChangeFriendName(string id, string name)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("update Friends set name = '" + EscapeSql(name) + "' where id = '" + EscapeSql(id) + "'");
            db.CloseSqliteConnection();
        }
        #endregion

        #region Map

        /// <summary>
        /// type names the Output column to read; the row is matched on level as quoted text.
        /// </summary>
        internal static int GetMapOutput(string type, int level)
        {
            db = DatabaseMgr.GetDB("PlayerData");

            db.ExecuteQuery("select " + type + " from Output where lv =  '" + level + "'");
            int output = db.GetInt(0);
            db.CloseSqliteConnection();
            return output;
        }
        #endregion

        #region Guide

        /// <summary>
        /// Results go to UIGameNewbieGuide's static Progress and IsDone, not to the instance passed
        /// in.
        /// </summary>
        internal static void GetNewbieGuideInfo(UIGameNewbieGuide ui)
        {
            int progress = 0;
            bool isDone = false;
            db = DatabaseMgr.GetDB("PlayerData");
            db.ExecuteQuery("select * from NewbieGuide");
            progress = db.GetInt(0);
            isDone = db.GetValue_m(1).Equals("1");
            UIGameNewbieGuide.Progress = progress;
            UIGameNewbieGuide.IsDone = isDone;
            db.CloseSqliteConnection();
        }

        internal static void SaveNewbieInfo(UIGameNewbieGuide gameNewbieGuideUI)
        {
            db = DatabaseMgr.GetDB("PlayerData");
            string sql = "update NewbieGuide set progress = '" + UIGameNewbieGuide.Progress + "',";
            // The char '1' or '0' concatenates as that single character.
            sql += "isDone = '" + (UIGameNewbieGuide.IsDone ? '1' : '0') + "'";
            db.ExecuteQuery(sql);
            db.CloseSqliteConnection();
        }
        #endregion
        #endregion

        /// <summary>
        /// 读取数据库
        /// </summary>
        /// <param name="dbName">数据库名</param>
        /// <returns></returns>
		public static SQliteHelper GetDB(string dbName)
        {
            // Each call opens a new helper on the file; the caller owns it and must call
            // CloseSqliteConnection.
            return new SQliteHelper(getPath(dbName));
        }

        /// <summary>
        /// E.g. "PlayerData" becomes persistentDataPath + "/PlayerData.db".
        /// </summary>
        public static string getPath(string dbName)
        {
            return Application.persistentDataPath + "/" + dbName + ".db";
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a single-quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

    }
}
