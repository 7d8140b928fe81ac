using System;
using System.IO;
using System.Linq;
using DotNetNuke.Data;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LanraVexNews.Tests
{
    /// <summary>A fresh SQLite database made from the shipped schema scripts, for rule tests.</summary>
    public static class TestDatabase
    {
        public static string RepositoryRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "LanraVexNews.slnx"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        /// <summary>Points the data layer at a new database file and runs the platform's and the module's scripts.</summary>
        public static void Create()
        {
            string file = Path.Combine(Path.GetTempPath(), "lvn-test-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".db");
            File.Delete(file);
            DataProvider.ConnectionString = "Data Source=" + file + ";Version=3";
            string root = RepositoryRoot;
            var scripts = new[] { Path.Combine(root, "stubs", "DotNetNuke", "Schema.sql") }
                .Concat(Directory.GetFiles(Path.Combine(root, "src", "Schema"), "*.sql").OrderBy(f => f, StringComparer.Ordinal));
            foreach (string script in scripts)
            {
                DataProvider.Instance().ExecuteNonQuery(File.ReadAllText(script));
            }
        }
    }
}
