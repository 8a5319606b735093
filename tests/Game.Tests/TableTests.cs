// The table rules TableManager and the Tab_ classes rest on.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using JaldeLio.Table;
using UnityEngine;
using Xunit;

public class TableTests
{
    /// <summary>Reads text as a GambleConfig file through ReaderPList; the file is removed after.</summary>
    static bool Read(string text, Hashtable table)
    {
        // A unique name keeps a file left behind by an earlier run from clashing with this read.
        string name = "TableTest" + Guid.NewGuid().ToString("N");
        string file = Path.Combine(Engine.ResourcesFolder, name + ".txt");
        // The file is written into the resources folder because ReaderPList is given only its
        // name.
        File.WriteAllText(file, text);
        try
        {
            return TableManager.ReaderPList(name + ".txt", new Tab_GambleConfig().SerializableTable, table);
        }
        finally
        {
            // The file is deleted even when the read throws, as the throwing cases below expect.
            File.Delete(file);
        }
    }

    [Theory]
    [InlineData("1\t100\n\n\n2\t200\n", true, new[] { 1, 2 })]
    [InlineData("1\t100\n\t200\n3\t300\n", false, new[] { 1 })]
    public void BlankLinesAreSkippedAndARowWithoutKeyStopsTheRead(string text, bool result, int[] keys)
    {
        Hashtable table = new Hashtable();
        Assert.Equal(result, Read(text, table));
        Assert.Equal(keys.Length, table.Count);
        foreach (int key in keys) Assert.IsType<Tab_GambleConfig>(table[key]);
    }

    [Theory]
    [InlineData("1\t100\t5\n", typeof(TableException))]
    [InlineData("1\t100\n1\t200\n", typeof(ArgumentException))]
    public void AWrongColumnCountOrARepeatedKeyThrows(string text, Type exception)
    {
        Assert.Throws(exception, () => Read(text, new Hashtable()));
    }

    [Fact]
    public void DecimalColumnsReadWithThePointOnADeviceWhoseCultureUsesAComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // A copy of the invariant culture with a comma as the decimal sign and a point for
        // grouping, so a culture-dependent parse would read "-2.2" wrongly.
        CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Hashtable obstacles = new Hashtable(), props = new Hashtable();
            TableManager.ReaderPList("ObstaclePostionConfig.txt", new Tab_ObstaclePostionConfig().SerializableTable, obstacles);
            TableManager.ReaderPList("PropsPostionConfig.txt", new Tab_PropsPostionConfig().SerializableTable, props);
            Assert.Equal(-2.2f, ((Tab_ObstaclePostionConfig)obstacles[102]).ObsPosX);
            Assert.Equal(-2.2f, ((Tab_PropsPostionConfig)props[105]).ProPosX);
        }
        finally
        {
            // The culture is restored even if an assert fails, so later tests do not run under the
            // comma culture.
            CultureInfo.CurrentCulture = culture;
        }
    }
}
