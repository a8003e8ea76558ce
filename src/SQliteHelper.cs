/*
 * Wraps one SQLite connection that keeps at most one live command and reader. OpenDB must succeed
 * before ExecuteQuery, which replaces the stored dbReader. GetValue_m, GetInt and getValueCount
 * all read from that stored reader, so each new query changes what they see. CloseSqliteConnection
 * disposes the command and reader and closes the connection.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using System;
public class SQliteHelper {

    SqliteConnection dbConnection;
    SqliteCommand dbCommand;//sql执行命令
    public SqliteDataReader dbReader;//目的是执行某条sql语句

    public SQliteHelper(string connectionString) {
        OpenDB(connectionString);//构造函数中打开数据库， （构造函数是C#新建类对象最开始执行的）
    }
    public SQliteHelper() {

    }

    /// <summary>
    /// 打开sqlit连接（一定要先打开db）
    /// </summary> 
    public void OpenDB(string connectionString) {
        try {

            //构造连接字符串
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            // The argument becomes only the DataSource, so callers pass the database location, not
            // a full connection string.
            builder.DataSource = connectionString;

            //创建数据库连接
            dbConnection = new SqliteConnection(builder.ToString());
            //打开数据库
            dbConnection.Open();
        } catch (Exception e) {
            Debug.Log(e);
            // Rethrowing after logging means the constructor also fails when the database cannot
            // be opened.
            throw;
        }

    }

    //关闭连接
    public void CloseSqliteConnection() {
        //销毁command对象
        if (dbCommand != null)
            dbCommand.Dispose();
        dbCommand = null;
        //销毁Reader对象
        if (dbReader != null)
            dbReader.Dispose();
        dbReader = null;
        //销毁连接对象
        if (dbConnection != null)
            dbConnection.Close();
        dbConnection = null;
    }

    /// <summary>
    /// 执行sql语句，获得结果集
    /// </summary>  
    public SqliteDataReader ExecuteQuery(string sqlQuery) {
        // Releases the previous reader and command first, so any reader returned by an earlier
        // call can no longer be read.
        if (dbReader != null)
            dbReader.Dispose();
        if (dbCommand != null)
            dbCommand.Dispose();
        //初始化
        dbCommand = dbConnection.CreateCommand();
        //设置需要执行的命令
        dbCommand.CommandText = sqlQuery;
        //执行命令
        dbReader = dbCommand.ExecuteReader();
        return dbReader;
    }

    /// <summary>
    /// 读取结果集中数据
    /// </summary> 
    public string GetValue(SqliteDataReader reader, int index) {
        // Reads from whatever reader is passed in, not necessarily dbReader.
        return reader.GetValue(index).ToString();
    }
    /// <summary>
    /// 读取当前结果集(dbReader)中当前记录指定列的数据
    /// </summary> 
    public string GetValue_m(int index) {
        return dbReader.GetValue(index).ToString();
    }
    /// <summary>
    /// 查询数据库并返回结果（int类型）
    /// </summary> 
    public int GetInt(int index) {
        // Parses the column's string form, so a NULL or non-numeric value makes int.Parse throw
        // FormatException.
        return int.Parse(GetValue_m(index));
    }

    /// <summary>
    /// 获取查询结果集的键值数
    /// </summary> 
    public int getValueCount() {
        return dbReader.FieldCount;
    }

}
