/*
 * Describes one table column for schema work, holding its name, its SQLite type name, and whether
 * it is the primary key or must be non-null.
 */
using Mono.Data.Sqlite;
using UnityEngine;
namespace dscore {
    /// <summary>
    /// 表示数据库中某个表的某个列的值得 数据类型
    /// </summary>
    public struct DBValue {
        public string name;//名称
        public string dataType;//  void ,INTEGER, REAL, TEXT
        public bool isPrimaryKey;//主键，假设每张表都有一个主键
        public bool notNull;//不允许为空  
        /// <summary>
        /// Omitted flags default to false, so a column given only a name and a type is nullable and
        /// not a key.
        /// </summary>
        public DBValue(string name, string dataType, bool isPrimaryKey = false,
            bool notNull = false, int length = 0) {
            this.name = name;
            this.dataType = dataType;
            this.isPrimaryKey = isPrimaryKey;
            this.notNull = notNull;
        }
    }
}
