using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace RotoCycle.Tests
{
    public class DictionaryTests
    {
        [Fact]
        public void EveryLanguageHoldsEveryKeyTheUiLooksUp()
        {
            DirectoryInfo root = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(root.FullName, "RotoCycle.sln")))
                root = root.Parent;
            string ui = Path.Combine(root.FullName, "006_RotoCycleUI");
            Regex lookup = new Regex("(?:FindResource\\(|SetResourceReference\\([^,]+, )\"([^\"]+)\"|DynamicResource ([\\w-]+)");
            string[] keys = Directory.GetFiles(Path.Combine(ui, "src"), "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".cs") || f.EndsWith(".xaml"))
                .SelectMany(f => lookup.Matches(File.ReadAllText(f)).Cast<Match>())
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                .Distinct().ToArray();
            Assert.Contains("OvenTime_NormalCycle", keys);

            foreach (string language in new[] { "English", "Italian", "German", "French", "Spanish" })
            {
                XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
                var held = XDocument.Load(Path.Combine(ui, "Langauges", language + ".xaml")).Root.Elements()
                    .Where(e => !string.IsNullOrWhiteSpace(e.Value))
                    .Select(e => (string)e.Attribute(x + "Key")).ToList();
                Assert.Empty(keys.Except(held).Select(k => language + ": " + k));
            }
        }
    }
}
