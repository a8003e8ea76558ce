/*
 * Maps persisted objects to the PlayerData database by reflection. Each public field becomes a
 * column named v_ plus the field name, in a table named tbl_ plus the runtime type name.
 * loadFromDB and writeToDB use dbid as the row key, where 0 means no row yet. writeToDB also keeps
 * an auto-load list for objects flagged autoLoad. destroy only flags the object, and onDestroy is
 * the hook that derived types override for teardown.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace dscore
{
    public class Base
    {
        public long id { get; set; }
        public long dbid;
        public string name { get; set; }
        public bool isDestroyed { get; private set; }

        public long accId;

        public bool autoLoad;

        /// <summary>
        /// Reads the row whose v_dbid matches. If the table or row is missing it resets dbid to 0,
        /// so the next writeToDB inserts a fresh row. When dbid is already 0 it returns before
        /// opening the database.
        /// </summary>
        public void loadFromDB()
        {
            if(dbid == 0)
            {
                return;
            }

            DatabaseMgr.open("PlayerData");

            Type type = GetType();

            string tableName = "tbl_" + type.Name;
            if(DatabaseMgr.hasTable(tableName))
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("v_dbid", dbid);
                List<Dictionary<string, object>> infolist = DatabaseMgr.queryTable(tableName, param);
                if (infolist.Count > 0)
                {
                    loadFromDict(infolist[0]);
                }
                else
                {
                    dbid = 0;
                }
            }
            else
            {
                dbid = 0;
            }

            DatabaseMgr.close();
        }

        /// <summary>
        /// id, name and isDestroyed are properties, not fields, so they are never loaded or saved.
        /// DBNull values are skipped, which leaves the field's current value.
        /// </summary>
        public void loadFromDict(Dictionary<string, object> dict)
        {
            Type type = GetType();
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo fieldInfo in fields)
            {
                string valueName = "v_" + fieldInfo.Name;
                if (dict.ContainsKey(valueName) && !(dict[valueName] is DBNull))
                {
                    fieldInfo.SetValue(this, dict[valueName]);
                }
            }
        }

        public void writeToDB()
        {
            DatabaseMgr.open("PlayerData");

            Dictionary<string, object> val = new Dictionary<string, object>();

            Type type = GetType();

            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo fieldInfo in fields)
            {
                val.Add("v_" + fieldInfo.Name, fieldInfo.GetValue(this));
            }

            string tableName = "tbl_" + type.Name;
            if(!DatabaseMgr.hasTable(tableName))
            {
                DatabaseMgr.createTable(tableName, val);
            }

            // A new object takes a fresh id from the database, and that id replaces the 0
            // collected into val before the insert. Later saves update that row instead.
            if (dbid == 0)
            {
                dbid = DatabaseMgr.getDBID(tableName);
                val["v_dbid"] = dbid;
                DatabaseMgr.insertInto(tableName, val);
            }
            else
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("v_dbid", dbid);
                DatabaseMgr.updateTable(tableName, param, val);
            }

            if (autoLoad)
            {
                DatabaseMgr.writeToAutoLoad(type.Name, dbid);
            }
            DatabaseMgr.close();
        }

        public void removeFromDB()
        {
            if (dbid == 0)
            {
                return;
            }
            DatabaseMgr.open("PlayerData");
            if (autoLoad)
            {
                DatabaseMgr.removeFromAutoLoad(GetType().Name, dbid);
            }

            string tableName = "tbl_" + GetType().Name;
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("v_dbid", dbid);
            DatabaseMgr.deleteFrom(tableName, param);

            DatabaseMgr.close();
        }

        /// <summary>
        /// Only sets the flag. CoreLogic.removeDestroyedEntities later calls onDestroy and drops
        /// the entity.
        /// </summary>
        public virtual void destroy()
        {
            isDestroyed = true;
        }

        public virtual void onDestroy()
        {
           
        }
    }
}
