namespace AddIns.Templates.Statistic
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;
    using Newtonsoft.Json;

    public enum Addin
    {
        UlitmateSuite
    }

    public static class Fabric
    {
        /// <summary>
        /// The add-in named by an installer argument; an unknown name gives the suite.
        /// </summary>
        public static Addin GetAddin(string name)
        {
            Addin addin;
            return Enum.TryParse(name, true, out addin) ? addin : Addin.UlitmateSuite;
        }
    }

    /// <summary>
    /// One counted use of a tool.
    /// </summary>
    public class AddinUsage
    {
        public string Name;
        public int Count;
    }

    /// <summary>
    /// Usage counts of an add-in since Start, kept in %AppData%\Ixnenex\Statistic\ under the
    /// add-in's StatisticFileNames name.
    /// </summary>
    public class Statistic
    {
        public DateTime Start = DateTime.Now;
        public List<AddinUsage> Addins = new List<AddinUsage>();

        [XmlIgnore]
        public bool ExistsStatisticFile;
        private string fileName;

        /// <summary>
        /// Reads the add-in's file at uninstall; an absent or unreadable file gives an empty statistic.
        /// </summary>
        public static Statistic GetFromFileWhenDeinstall(Addin addin)
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixnenex", "Statistic",
                (string)typeof(StatisticFileNames).GetField(addin.ToString()).GetValue(null));
            Statistic statistic = null;
            if (File.Exists(file))
                try
                {
                    using (var stream = File.OpenRead(file))
                        statistic = (Statistic)new XmlSerializer(typeof(Statistic)).Deserialize(stream);
                }
                catch (InvalidOperationException)
                {
                }
            statistic = statistic ?? new Statistic();
            statistic.fileName = file;
            statistic.ExistsStatisticFile = File.Exists(file);
            return statistic;
        }

        /// <summary>
        /// The statistic as JSON: the period start, and the uses when withUsage is true.
        /// </summary>
        public string GetJSON(bool withUsage)
        {
            return withUsage ? JsonConvert.SerializeObject(new { start = Start, addins = Addins }) : JsonConvert.SerializeObject(new { start = Start });
        }

        public void Save()
        {
            using (var stream = File.Create(fileName))
                new XmlSerializer(typeof(Statistic)).Serialize(stream, this);
        }
    }
}
