/*
 * A small SQLite wrapper driven by dictionaries. OpenConnection must run before any other instance
 * call. Each statement goes through Command, which binds values as parameters @p0, @p1 and so on,
 * in the order they were added to a value list. Table and column names are double-quoted by Quote,
 * while column values never enter the SQL text. Where appends to the same list used for SET
 * values, so the parameter numbers keep counting. The static coroutine copies a bundled database
 * from StreamingAssets to the path DatabaseMgr.getPath gives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using dscore;

public class DBHelper
{
    SqliteConnection connection;

    public void OpenConnection(string path)
    {
        // Any earlier connection is closed first, so a helper holds only one open connection.
        Close();
        connection = new SqliteConnection("Data Source=" + path);
        connection.Open();
    }

    public void Close()
    {
        if (connection != null)
        {
            connection.Close();
            connection = null;
        }
    }

    public bool HasTable(string table)
    {
        // Counts sqlite_master entries of type table with that name; any count above zero means
        // the table exists.
        SqliteCommand command = Command("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @p0", table);
        return Convert.ToInt64(command.ExecuteScalar()) > 0;
    }

    public void CreateTable(string table, Dictionary<string, object> datas)
    {
        List<string> columns = new List<string>();
        foreach (KeyValuePair<string, object> kv in datas)
        {
            // Each column's SQL type comes from the CLR type of its sample value, so {id: 1, name:
            // "a"} makes id INT and name TEXT; the values themselves are not inserted.
            DBValue column = new DBValue(kv.Key, ColumnType(kv.Value));
            columns.Add(Quote(column.name) + " " + column.dataType);
        }
        Command("CREATE TABLE " + Quote(table) + " (" + string.Join(", ", columns.ToArray()) + ")").ExecuteNonQuery();
    }

    public void InsertInto(string table, Dictionary<string, object> datas)
    {
        List<string> names = new List<string>();
        List<string> marks = new List<string>();
        List<object> values = new List<object>();
        foreach (KeyValuePair<string, object> kv in datas)
        {
            names.Add(Quote(kv.Key));
            // Placeholder numbers follow insertion order, so the third key gets @p2 and binds the
            // third value.
            marks.Add("@p" + values.Count);
            values.Add(kv.Value);
        }
        Command("INSERT INTO " + Quote(table) + " (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", marks.ToArray()) + ")", values.ToArray()).ExecuteNonQuery();
    }

    public List<Dictionary<string, object>> QueryTable(string table, params string[] cols)
    {
        return QueryTable(table, new Dictionary<string, object>(), cols);
    }

    public List<Dictionary<string, object>> QueryTable(string table, Dictionary<string, object> matchs)
    {
        return QueryTable(table, matchs, new string[0]);
    }

    public List<Dictionary<string, object>> QueryTable(string table, Dictionary<string, object> matchs, params string[] cols)
    {
        List<object> values = new List<object>();
        // An empty column list selects every column with *.
        string columns = cols.Length == 0 ? "*" : string.Join(", ", Array.ConvertAll(cols, Quote));
        string sql = "SELECT " + columns + " FROM " + Quote(table) + Where(matchs, values);
        List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
        using (SqliteDataReader reader = Command(sql, values.ToArray()).ExecuteReader())
        {
            while (reader.Read())
            {
                Dictionary<string, object> row = new Dictionary<string, object>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Each row maps column name to the raw reader value, which is DBNull for a SQL
                    // NULL, not null.
                    row[reader.GetName(i)] = reader.GetValue(i);
                }
                rows.Add(row);
            }
        }
        return rows;
    }

    public List<Dictionary<string, object>> QueryFullTable(string table)
    {
        // The empty column array turns into SELECT * with no WHERE clause.
        return QueryTable(table, new string[0]);
    }

    public void UpdateTable(string table, Dictionary<string, object> matchs, Dictionary<string, object> datas)
    {
        List<object> values = new List<object>();
        List<string> sets = new List<string>();
        foreach (KeyValuePair<string, object> kv in datas)
        {
            sets.Add(Quote(kv.Key) + " = @p" + values.Count);
            values.Add(kv.Value);
        }
        // The match values are appended after the SET values; updating {level: 2} where {id: 5}
        // gives SET "level" = @p0 WHERE "id" = @p1.
        string sql = "UPDATE " + Quote(table) + " SET " + string.Join(", ", sets.ToArray()) + Where(matchs, values);
        Command(sql, values.ToArray()).ExecuteNonQuery();
    }

    public void DeleteFrom(string table, Dictionary<string, object> matchs)
    {
        List<object> values = new List<object>();
        // An empty match dictionary yields no WHERE clause, which deletes every row in the table.
        Command("DELETE FROM " + Quote(table) + Where(matchs, values), values.ToArray()).ExecuteNonQuery();
    }

    public static IEnumerator WaitForMoveToPathFromStreamingAssets(string name)
    {
        string from = Path.Combine(Application.streamingAssetsPath, name + ".db");
        string to = DatabaseMgr.getPath(name);
        // The target folder is created first, since File.Copy fails when it is missing; an
        // existing file is overwritten.
        Directory.CreateDirectory(Path.GetDirectoryName(to));
        File.Copy(from, to, true);
        Debug.Log("copied " + from + " to " + to);
        yield return null;
    }

    SqliteCommand Command(string sql, params object[] values)
    {
        SqliteCommand command = connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < values.Length; i++)
        {
            // Null values are bound as DBNull so they are stored as SQL NULL.
            command.Parameters.Add(new SqliteParameter("@p" + i, values[i] == null ? DBNull.Value : values[i]));
        }
        return command;
    }

    static string Where(Dictionary<string, object> matchs, List<object> values)
    {
        List<string> conds = new List<string>();
        foreach (KeyValuePair<string, object> kv in matchs)
        {
            conds.Add(Quote(kv.Key) + " = @p" + values.Count);
            values.Add(kv.Value);
        }
        // Conditions are joined with AND; with no matches the result is empty and the statement
        // applies to every row.
        return conds.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", conds.ToArray());
    }

    static string Quote(string name)
    {
        // Embedded double quotes are doubled, so a"b becomes "a""b".
        return "\"" + name.Replace("\"", "\"\"") + "\"";
    }

    static string ColumnType(object value)
    {
        // The checks run in order, and anything not listed, including strings and null, maps to
        // TEXT.
        if (value is int) return "INT";
        if (value is long) return "BIGINT";
        if (value is bool) return "BOOLEAN";
        if (value is float) return "REAL";
        if (value is double) return "FLOAT";
        if (value is DateTime) return "DATETIME";
        return "TEXT";
    }
}
