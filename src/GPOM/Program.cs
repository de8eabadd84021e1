using System;
using System.IO;
using System.Windows.Forms;

namespace GPOM
{
    internal static class Program
    {
        /// <summary>
        /// Gives gpom.db in the working directory its tables, then opens the import dialog.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            new helpers().writeToLocalDB(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gpom.sql")));
            Application.Run(new FileImport());
        }
    }
}
