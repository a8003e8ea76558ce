/*
 * Checks DBHelper against a real SQLite file and the entity save path. A table built from a sample
 * row must give back each value with the C# type it was written with, and a GameOption must be
 * written and reloaded by its dbid. Both tests use fresh temporary paths, so no earlier data is
 * seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dscore;
using UnityEngine;
using Xunit;

public class DBHelperTests
{
    [Fact]
    public void ValuesComeBackAsTheTypesTheyWereWrittenWith()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        DBHelper db = new DBHelper();
        db.OpenConnection(path);
        // Columns come from this row's keys and values, covering long, int, string, bool and
        // float.
        Dictionary<string, object> row = new Dictionary<string, object>
        {
            { "v_dbid", 1L }, { "v_level", 3 }, { "v_nickName", "Ada" }, { "v_bgm", true }, { "v_rate", 1.5f }
        };
        Assert.False(db.HasTable("tbl_T"));
        db.CreateTable("tbl_T", row);
        Assert.True(db.HasTable("tbl_T"));
        db.InsertInto("tbl_T", row);

        Dictionary<string, object> match = new Dictionary<string, object> { { "v_dbid", 1L } };
        Dictionary<string, object> got = db.QueryTable("tbl_T", match)[0];
        Assert.Equal(1L, got["v_dbid"]);
        Assert.Equal(3, got["v_level"]);
        Assert.Equal("Ada", got["v_nickName"]);
        Assert.Equal(true, got["v_bgm"]);
        Assert.Equal(1.5f, got["v_rate"]);

        db.UpdateTable("tbl_T", match, new Dictionary<string, object> { { "v_level", 4 } });
        Assert.Equal(4, db.QueryTable("tbl_T", match, "v_level")[0]["v_level"]);
        Assert.Single(db.QueryFullTable("tbl_T"));
        db.DeleteFrom("tbl_T", match);
        // After the delete, reading only v_level finds no rows.
        Assert.Empty(db.QueryTable("tbl_T", "v_level"));
        db.Close();
    }

    [Fact]
    public void AnEntityIsWrittenAndLoadedBackByItsDbid()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(Application.persistentDataPath);
        GameOption option = new GameOption { bgmSwitch = false };
        // The first write into an empty store is given dbid 1.
        option.writeToDB();
        Assert.Equal(1L, option.dbid);

        GameOption loaded = new GameOption { dbid = 1 };
        loaded.loadFromDB();
        Assert.False(loaded.bgmSwitch);
        Assert.True(loaded.audioEffectSwitch);

        // Loading a dbid that has no row sets dbid back to 0 instead of filling fields.
        GameOption missing = new GameOption { dbid = 2 };
        missing.loadFromDB();
        Assert.Equal(0L, missing.dbid);
    }
}
