using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts MsgSpecialOfferNET.exe under mono as the README does, in a temp HOME that holds the
    /// try's registry (Mono's file registry), statistics folder and a browser that records pages.
    /// </summary>
    public class MsgSpecialOfferTests : MonoTry
    {
        private const string Excel = @"Software\Microsoft\Office\16.0\Excel\";
        private const string Suite = @"Software\Ixnenex\UserSettings\Ixnenex Ultimate Suite for Microsoft Excel\";
        private readonly string statFile;

        public MsgSpecialOfferTests()
        {
            // The browser script appends each page it is given to pages.txt, which Start waits
            // for.
            File.WriteAllText(Path.Combine(Home, "browser.sh"), "#!/bin/sh\necho \"$1\" >> \"$HOME/pages.txt\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(Home, "browser.sh") + "\"").WaitForExit();
            // Four workbook add-ins on the OPEN chain; uninstall keeps Other and Last, renumbered
            // as OPEN and OPEN1, and install keeps the UDF entry as well.
            Reg(Excel + "Options", "OPEN", "/x/IxnenexSuiteForExcel.xlam", "OPEN1", "/x/Other.xlam", "OPEN2", "/x/IxnenexUDF.xlam", "OPEN3", "/x/Last.xla");
            Reg(Excel + "Add-in Manager", "/x/IxnenexSuiteForExcel.xlam", "", "/x/Keep.xlam", "");
            Reg(Suite + "Options", "enableXlamAddin", 1);
            Reg(Suite + @"Performance\Options", "Startup1", "4417", "Startup2", "4412");
            statFile = Path.Combine(Home, ".config/Ixnenex/Statistic/Statistic_UlitmateSuite_2023.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(statFile));
            // The mergeCellsWizard count shows whether the statistics were reset.
            File.WriteAllText(statFile, "<Statistic><Start>2024-01-01T00:00:00</Start><Addins><AddinCounts Addin=\"mergeCellsWizard\"><Start>3</Start></AddinCounts></Addins></Statistic>");
        }

        private string KeyDir(string key)
        {
            // Writing and reading both go through this path, lowercased with forward slashes, so
            // they meet in the same folder.
            return Path.Combine(Home, ".mono/registry/CurrentUser", key.ToLowerInvariant().Replace('\\', '/'));
        }

        /// <summary>Writes values (name, value pairs; int is a DWORD) in Mono's registry file format.</summary>
        private void Reg(string key, params object[] pairs)
        {
            var values = new XElement("values");
            for (int i = 0; i < pairs.Length; i += 2)
                values.Add(new XElement("value", new XAttribute("name", pairs[i]), new XAttribute("type", pairs[i + 1] is int ? "int" : "string"), pairs[i + 1]));
            Directory.CreateDirectory(KeyDir(key));
            // This overwrites the key's whole values.xml, so a later Reg replaces every earlier
            // value of that key.
            values.Save(Path.Combine(KeyDir(key), "values.xml"));
        }

        private Dictionary<string, string> Values(string key)
        {
            // Duplicate value names would throw.
            return XElement.Load(Path.Combine(KeyDir(key), "values.xml")).Elements("value").ToDictionary(v => (string)v.Attribute("name"), v => v.Value);
        }

        private string Start(params string[] args)
        {
            string output;
            Assert.Equal(0, Run(Home, "MsgSpecialOfferNET.exe", out output, args));
            string pages = Path.Combine(Home, "pages.txt");
            // The browser runs on its own, so this waits up to 50 × 100 ms = 5 s for the first
            // page and returns null when none came.
            for (int i = 0; i < 50 && !File.Exists(pages); i++)
                Thread.Sleep(100);
            return File.Exists(pages) ? File.ReadAllText(pages).Trim() : null;
        }

        private string Log()
        {
            return File.ReadAllText(Path.Combine(Home, ".config/Ixnenex/Log/UltimateSuite.log"));
        }

        [Fact]
        public void UninstallOpensStatisticsPageResetsStatisticsAndRemovesWorkbookAddins()
        {
            string page = Start("uninstall", "UlitmateSuite", "/opt/suite");

            Assert.Equal("http://localhost/ultimate-suite/uninstall?operation=uninstall&statistics=yes&edition=personal:activated&version=1.0.0&event_details=crt:n", page);
            Assert.DoesNotContain("mergeCellsWizard", File.ReadAllText(statFile));
            Assert.Equal(new[] { "/x/Last.xla", "/x/Other.xlam" }, Values(Excel + "Options").Where(v => v.Key.StartsWith("OPEN")).Select(v => v.Value).OrderBy(v => v));
            Assert.Equal(new[] { "OPEN", "OPEN1" }, Values(Excel + "Options").Keys.OrderBy(k => k));
            Assert.Equal(new[] { "/x/Keep.xlam" }, Values(Excel + "Add-in Manager").Keys);
            Assert.Equal("0", Values(Suite + "Options")["enableXlamAddin"]);
        }

        [Fact]
        public void UninstallWhoseBrowserCannotStartStillRemovesWorkbookAddinsAndTurnsThemOff()
        {
            // No xdg-open on the PATH: opening the page throws.
            Assert.Equal(0, Run(Home, "MsgSpecialOfferNET.exe", psi => psi.EnvironmentVariables["PATH"] = Home, out _, "uninstall", "UlitmateSuite", "/opt/suite"));
            Assert.Equal(new[] { "OPEN", "OPEN1" }, Values(Excel + "Options").Keys.OrderBy(k => k));
            Assert.Equal(new[] { "/x/Keep.xlam" }, Values(Excel + "Add-in Manager").Keys);
            Assert.Equal("0", Values(Suite + "Options")["enableXlamAddin"]);
        }

        [Fact]
        public void UninstallOfAnAddinWithoutStatisticFileNameOpensThePageAndTurnsTheWorkbookAddinOff()
        {
            Assert.Contains("operation=uninstall&statistics=yes", Start("uninstall", "DataManager", "/opt/suite"));
            Assert.Equal("0", Values(Suite + "Options")["enableXlamAddin"]);
        }

        [Fact]
        public void InstallOpensOfferPageAndKeepsTheUdfEntry()
        {
            string page = Start("install", "UlitmateSuite", "/opt/suite");

            Assert.Equal("http://localhost/ultimate-suite/offer?culture=en-US&entry_point=accuse&operation=install&edition=personal:unknown&version=1.0.0&event_details=crt:n", page);
            Assert.Equal(new[] { "/x/IxnenexUDF.xlam", "/x/Last.xla", "/x/Other.xlam" }, Values(Excel + "Options").Values.OrderBy(v => v));
            Assert.Contains("mergeCellsWizard", File.ReadAllText(statFile));
        }

        [Theory]
        [InlineData("install")]
        [InlineData("Bogus")]
        public void InstallFormWithoutFolderOpensOfferWithoutParameters(string operation)
        {
            // An unknown operation without a folder opens the same parameterless offer as install.
            Assert.Equal("http://localhost/ultimate-suite/offer?culture=en-US&entry_point=accuse&operation=install&", Start(operation, "UlitmateSuite"));
        }

        [Fact]
        public void UninstallWithoutStatisticAtUiLevelTwoOpensNoPageAndKeepsStatistics()
        {
            Assert.Null(Start("uninstall_without_statistic", "UlitmateSuite", "business", "/opt/suite", "2"));

            Assert.Contains("mergeCellsWizard", File.ReadAllText(statFile));
            // Two of the four OPEN entries remain even though no page opens.
            Assert.Equal(2, Values(Excel + "Options").Count);
            Assert.Equal("0", Values(Suite + "Options")["enableXlamAddin"]);
        }

        [Fact]
        public void UninstallWithoutStatisticReportsMissingFlagAsUnknownAndResetsStatistics()
        {
            // This replaces both Startup values with Startup1 alone, and the page then reports
            // non-activated and crt:u.
            Reg(Suite + @"Performance\Options", "Startup1", "4412");

            string page = Start("uninstall_without_statistic", "UlitmateSuite", "/opt/suite");

            Assert.Contains("statistics=no&edition=personal:non-activated&version=1.0.0&event_details=crt:u", page);
            Assert.DoesNotContain("mergeCellsWizard", File.ReadAllText(statFile));
        }

        [Fact]
        public void AddinAloneUninstallsWithTheGenericPage()
        {
            Assert.Equal("http://localhost/ultimate-suite/uninstall?culture=en-US&operation=uninstall&type=unins&presence=yes", Start("UlitmateSuite"));
        }

        [Fact]
        public void OldUninstallFormatTakesTheFolderFromTheBraces()
        {
            // With the Performance options gone, the page reports personal:unknown and crt:u.
            Directory.Delete(KeyDir(Suite + @"Performance\Options"), true);

            Assert.Contains("statistics=yes&edition=personal:unknown&version=1.0.0&event_details=crt:u", Start("UlitmateSuite", "{/opt/suite}"));
            Assert.Contains("input dir: /opt/suite" + Environment.NewLine, Log());
        }

        [Fact]
        public void MarkedArgumentsAreJoinedIntoOneFolder()
        {
            // The L:L markers at the start of one argument and the end of another join the pieces
            // with a space into one folder.
            Start("uninstall", "UlitmateSuite", "L:L/opt/my", "SuiteL:L");

            Assert.Contains("input dir: /opt/my Suite" + Environment.NewLine, Log());
        }
    }
}
