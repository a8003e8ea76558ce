/*
 * Gives tests a typed console to the game host. Run makes a new AppDomain for each session and
 * stores the data directory and the body in it. Start captures console output and points
 * Application at that directory before booting, and Do, Show and Quit send command lines to
 * Host.Execute. Show slices the captured output from a mark, so each call returns only what its
 * own command printed. Query opens the SQLite file directly, either during a session or between
 * sessions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs a typed session of the host in an AppDomain of its own, so that each session starts with
// the game's static state fresh, as a new start of the program does.
public static class Session
{
    public static string NewDataDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static void Run(string dataDir, CrossAppDomainDelegate body)
    {
        // The new domain reuses this domain's setup so it loads the same assemblies. Unloading it
        // in finally drops its statics even when the body throws.
        AppDomain domain = AppDomain.CreateDomain("session", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.SetData("dataDir", dataDir);
            domain.SetData("body", body);
            // Invoke is static so DoCallBack can run it in the new domain, where it reads the body
            // back by its name.
            domain.DoCallBack(Invoke);
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    static void Invoke()
    {
        try
        {
            ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("body"))();
        }
        catch (Exception e)
        {
            // Failures are rethrown with the captured console text appended, so the test report
            // shows what the host printed.
            throw new Exception(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace + "\n" + output);
        }
    }

    static StringWriter output;

    public static string Output
    {
        get { return output.ToString(); }
    }

    public static void Start()
    {
        output = new StringWriter();
        Console.SetOut(output);
        // The data and streaming paths are set before Host.Boot, so the game starts under the
        // test's directory.
        Application.persistentDataPath = (string)AppDomain.CurrentDomain.GetData("dataDir");
        Application.streamingAssetsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StreamingAssets");
        Host.Boot();
    }

    public static void StartInWorld(string nickName = "Ada")
    {
        Start();
        Do("run 120", "call UILogin Login", "run 60");
        // A nickname is typed only when the account has none, so a later session on the same
        // directory skips the welcome step.
        if (GameController.core.account.nickName == string.Empty)
        {
            Do("type UI_WelcomePane input " + nickName, "call UI_WelcomePane ChangeName", "run 1");
        }
    }

    public static int Mark
    {
        get { return output.GetStringBuilder().Length; }
    }

    public static string Since(int mark)
    {
        return output.ToString().Substring(mark);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Execute(line);
        }
    }

    public static string Show(string target)
    {
        int from = Mark;
        Host.Execute("show " + target);
        return Since(from);
    }

    public static void Quit()
    {
        Host.Execute("quit");
        EngineLoop.Shutdown();
    }

    public static List<object[]> Query(string dataDir, string database, string sql, params object[] values)
    {
        List<object[]> rows = new List<object[]>();
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(dataDir, database + ".db")))
        {
            connection.Open();
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                // Values bind by position to @p0, @p1 and so on. A statement with no result rows,
                // such as an update, still runs and returns an empty list.
                command.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
            }
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
        }
        return rows;
    }
}
