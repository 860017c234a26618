/*
 * Checks the five language dictionaries under Langauges against the UI sources. The first test
 * collects every resource key that the .cs and .xaml files look up and requires each language to
 * hold each one with text that isn't blank. The second test pulls the phrases that
 * BackgroundColorConverter searches for out of its source, then requires every held-up and
 * oven-full text to contain one of them. Both tests find the RotoCycle.UI folder by walking up
 * from the test's run folder.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace RotoCycle.Tests
{
    public class DictionaryTests
    {
        /// <summary>
        /// The XAML namespace, used to read each dictionary entry's x:Key attribute.
        /// </summary>
        static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";

        static string UiFolder()
        {
            DirectoryInfo root = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
            // Climbs one folder at a time until it reaches the one holding RotoCycle.sln; if no
            // folder above holds it, Parent becomes null and the next check throws.
            while (!File.Exists(Path.Combine(root.FullName, "RotoCycle.sln")))
                root = root.Parent;
            return Path.Combine(root.FullName, "RotoCycle.UI");
        }

        [Fact]
        public void EveryLanguageHoldsEveryKeyTheUiLooksUp()
        {
            string ui = UiFolder();
            // Group 1 takes the quoted key from FindResource("key") or
            // SetResourceReference(target, "key"); group 2 takes a bare XAML key, such as
            // CoolTime1_CycleHeld-up from {DynamicResource CoolTime1_CycleHeld-up}.
            Regex lookup = new Regex("(?:FindResource\\(|SetResourceReference\\([^,]+, )\"([^\"]+)\"|DynamicResource ([\\w-]+)");
            string[] keys = Directory.GetFiles(Path.Combine(ui, "src"), "*.*", SearchOption.AllDirectories)
                .Where(f => f.EndsWith(".cs") || f.EndsWith(".xaml"))
                .SelectMany(f => lookup.Matches(File.ReadAllText(f)).Cast<Match>())
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                .Distinct().ToArray();
            // Proves that the scan found a key known to be looked up, so the pattern can't quietly
            // match nothing and let the test pass.
            Assert.Contains("OvenTime_NormalCycle", keys);

            foreach (string language in new[] { "English", "Italian", "German", "French", "Spanish" })
            {
                // An entry whose text is blank is left out, so it is reported as missing.
                var held = XDocument.Load(Path.Combine(ui, "Langauges", language + ".xaml")).Root.Elements()
                    .Where(e => !string.IsNullOrWhiteSpace(e.Value))
                    .Select(e => (string)e.Attribute(x + "Key")).ToList();
                // Each missing key is reported as "language: key", so a failure names every gap at
                // once.
                Assert.Empty(keys.Except(held).Select(k => language + ": " + k));
            }
        }

        // The details grid highlights a row whose description holds one of the phrases that
        // BackgroundColorConverter looks for, so each held-up and oven-full text must hold one.
        [Fact]
        public void HeldUpAndOvenFullTextsHoldAPhraseTheDetailsGridHighlights()
        {
            string ui = UiFolder();
            string converter = File.ReadAllText(Path.Combine(ui, "src", "SimulationDetails.xaml.cs"));
            // The source is cut down to the converter, from its class line up to ConvertBack, so
            // that only the phrases its Convert method searches for are taken.
            converter = converter.Substring(converter.IndexOf("class BackgroundColorConverter"));
            converter = converter.Substring(0, converter.IndexOf("ConvertBack"));
            string[] phrases = Regex.Matches(converter, "Contains\\(\"([^\"]+)\"\\.ToLower").Cast<Match>()
                .Select(m => m.Groups[1].Value.ToLower()).ToArray();
            // Exactly ten phrases are expected; a different count means the cut or the pattern no
            // longer fits the converter.
            Assert.Equal(10, phrases.Length);
            string[] highlighted = { "OvenTime_CycleHeld-Up", "OvenTime2_CycleHelpUp", "WaitTime_CycleHeld-Up", "CoolTime1_CycleHeld-up",
                "Cooltime2_CycleHeld-up", "DemoldTime1_CycleHeld-up", "DemoldTime2_CycleHeld-up", "DemoldTime3_CycleHeldUp", "PreOvenTime_Ovenfull" };

            foreach (string language in new[] { "English", "Italian", "German", "French", "Spanish" })
            {
                var texts = XDocument.Load(Path.Combine(ui, "Langauges", language + ".xaml")).Root.Elements()
                    .ToDictionary(e => (string)e.Attribute(x + "Key"), e => e.Value.ToLower());
                // Both sides are lower-cased before matching; texts[k] throws if a language lacks
                // one of the listed keys.
                Assert.Empty(highlighted.Where(k => !phrases.Any(texts[k].Contains)).Select(k => language + ": " + k));
            }
        }
    }
}
