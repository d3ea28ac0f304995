using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace WifiConnectionTool.Tests
{
    public class StringResourceTests
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static string SourceFolder()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "src");
        }

        [Fact]
        public void EnglishAndJapaneseHoldEveryKeyTheCodeLooksUp()
        {
            string src = SourceFolder();
            HashSet<string> used = new HashSet<string>(Enumerable.Range(1, 7).Select(n => "label_prepDRS150Proc" + n));
            foreach (string file in Directory.EnumerateFiles(src, "*.*", SearchOption.AllDirectories)
                                             .Where(f => f.EndsWith(".cs") || f.EndsWith(".xaml"))
                                             .Where(f => !Regex.IsMatch(f.Substring(src.Length), @"^.(Resources|obj|bin)\b")))
            {
                foreach (Match m in Regex.Matches(File.ReadAllText(file), @"FindResource\(""(\w+)""\)|DynamicResource (\w+)\}"))
                {
                    used.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
                }
            }

            foreach (string code in new[] { "en-us", "ja-jp" })
            {
                XDocument dictionary = XDocument.Load(Path.Combine(src, "Resources", "StringResource." + code + ".xaml"));
                IEnumerable<string> keys = dictionary.Root.Elements().Select(e => (string)e.Attribute(Xaml + "Key"));
                Assert.Empty(used.Except(keys).OrderBy(k => k));
            }
        }
    }
}
