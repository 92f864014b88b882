using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using SOLNONEX.Office.ApplicationController;
using SOLNONEX.Office.ApplicationController.Classes;
using SOLNONEX.Office.IR4W;
using SOLNONEX.Office.IR4W.Utils;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace SOLNONEX.Office.IR4W.Tests
{
    /// <summary>
    /// Word with the add-in loaded as the host loads it: add-in, ribbon, Startup. The ribbon's
    /// Load is not raised: it resets the application controller, which holds a WPF control and
    /// does not load under Mono; nor does a document's session (PlugInClone holds the WPF task
    /// pane), so the jobs that go through a session are not tested here. One Word serves all tests.
    /// </summary>
    public sealed class WordWithAddIn
    {
        public WordWithAddIn()
        {
            Word = new Word.Application();
            Word.Documents.Add();
            AddIn = new ThisAddIn(new Microsoft.Office.Tools.Word.ApplicationFactory(), Word);
            Ribbon = (RibbonBase)AddIn.CreateRibbonObjects().Single();
            AddIn.OnStartup();
        }

        public Word.Application Word { get; }

        public ThisAddIn AddIn { get; }

        public RibbonBase Ribbon { get; }

        public RibbonControl Control(string name) => Ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).Single(c => c.Name == name);
    }

    public class WordAddInTests : IClassFixture<WordWithAddIn>
    {
        private readonly WordWithAddIn _host;

        public WordAddInTests(WordWithAddIn host)
        {
            _host = host;
        }

        [Fact]
        public void TheRibbonsTabIsShownOnceTheAddInRuns()
        {
            Assert.True(_host.Ribbon.Tabs.Single().Visible);
        }

        [Fact]
        public void AnOfflineRequirementKeepsItsNameAndTextWhereItsConversionReadsThem()
        {
            KnownType.InitializeTypes();
            var template = KnownType.OfflineTemplates[0].OfflineTemplateList[0];
            var offline = new TableElement { UUID = "offline" };
            offline.Cells = _host.AddIn.ExtractCellsFromOfflineElementControl(null, template, offline, "name", "<FlowDocument>text</FlowDocument>");
            var document = _host.Word.Documents.Add();
            var requirement = ThisAddIn.InsertOfflineControls(document, offline, document.Range(0, 0), template, "title");

            // As the conversion reads it: the flow text from the offline element's FlowText cell,
            // the values from the controls by tag, the text where a gallery control's tag names it.
            var flowText = offline.Cells.Values.Single(c => c.Type == TYPE.FlowText).Value;
            var online = new TableElement();
            foreach (var identifier in new[] { KVattrToString.ElNamedElementName, KVattrToString.ReqText })
                online.Cells[identifier] = new TableCell(identifier, null, null, TYPE.String, online, false, identifier) { Identifier = identifier };
            foreach (Word.ContentControl control in requirement.Range.ContentControls)
            {
                if (control.Type != Word.WdContentControlType.wdContentControlBuildingBlockGallery)
                {
                    if (online.CellExists(control.Tag) && !control.Range.Text.Equals(control.PlaceholderText.Value))
                        online.GetCell(control.Tag).Value = control.Range.Text;
                }
                else if (string.IsNullOrEmpty(control.BuildingBlockCategory))
                {
                    var identifier = KnownType.GetFlowFieldIdentifier(online, control.Tag);
                    if (online.CellExists(identifier) && !control.Range.Text.Equals(control.PlaceholderText.Value))
                        online.GetCell(identifier).Value = flowText;
                }
            }

            Assert.Equal("name", online.GetValue(KVattrToString.ElNamedElementName));
            Assert.Equal("<FlowDocument>text</FlowDocument>", online.GetValue(KVattrToString.ReqText));
            Assert.Equal(new[] { "name", "text" }, requirement.Range.ContentControls.Cast<Word.ContentControl>().Select(c => c.Range.Text));
        }

        [Fact]
        public void RequirementsAreInsertedAsNameOrAsTextNeverBoth()
        {
            var asName = (RibbonToggleButton)_host.Control("buttonAsName");
            var asText = (RibbonToggleButton)_host.Control("buttonAsText");

            asText.PerformClick();
            asName.PerformClick();
            Assert.True(((InnoreqRibbon)_host.Ribbon).UseTextAsName);
            Assert.False(asText.Checked);

            asText.PerformClick();
            Assert.False(((InnoreqRibbon)_host.Ribbon).UseTextAsName);
            Assert.True(asText.Checked);
        }

        [Fact]
        public void ADocumentKeepsItsUuidAndAnotherDocumentGetsItsOwn()
        {
            var first = _host.Word.Documents.Add();
            Assert.Null(_host.AddIn.GetUUIDOfDocument(first, false));
            var uuid = _host.AddIn.GetUUIDOfDocument(first, true);

            var second = _host.Word.Documents.Add();
            var other = _host.AddIn.GetUUIDOfDocument(second, true);
            first.Activate();

            Assert.Equal(uuid, _host.AddIn.GetUUIDOfDocument());
            Assert.Equal(uuid, _host.AddIn.GetUUIDOfDocument(first, true));
            Assert.NotEqual(uuid, other);
        }

        [Theory]
        [InlineData("<w:alias w:val=\"Name\"/><w:tag w:val=\"Name\"/>", true)]
        [InlineData("<w:alias w:val=\"Name\"/><w:tag w:val=\"FlowText\"/>", false)]
        [InlineData("<w:alias w:val=\"Name\"/>", false)]
        [InlineData("", false)]
        public void ATemplateIsValidOnlyWhenEachFieldKeepsItsTag(string text, bool valid)
        {
            Assert.Equal(valid, ((InnoreqRibbon)_host.Ribbon).TemplateValidation(text));
        }

        [Fact]
        public void ATemplateIsCheckedInTheXmlWordGivesForIt()
        {
            // A template is stored as its range's WordOpenXML (CreateBuildingBlock) and checked when it is loaded.
            var document = _host.Word.Documents.Add();
            document.Content.Text = "Name Text";
            var text = document.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText, document.Range(5, 9));
            text.Title = "Text";
            text.Tag = "Text";
            var name = document.ContentControls.Add(Word.WdContentControlType.wdContentControlText, document.Range(0, 4));
            name.Title = "Name";
            name.Tag = "Name";
            var ribbon = (InnoreqRibbon)_host.Ribbon;
            Assert.True(ribbon.TemplateValidation(document.Content.WordOpenXML));

            text.Tag = "FlowText";
            Assert.False(ribbon.TemplateValidation(document.Content.WordOpenXML));
        }

        [Fact]
        public void LogInStopsAtTheLicence()
        {
            // The Settings pane asks this before it shows the log-in window; the licence server refuses.
            Assert.False(LicenseHelper.IsValidLicense);
            Assert.False(LicenseHelper.RegisterLicense());
        }

        [Fact]
        public void ClosingADocumentEndsItsSession()
        {
            var document = _host.Word.Documents.Add();
            var uuid = _host.AddIn.GetUUIDOfDocument(document, true);
            // A session holds the WPF task pane, which does not load here; the close only looks it up.
            DocumentSessionManager.Instance.AddInList.Add(uuid, null);

            document.Close();

            Assert.False(DocumentSessionManager.Instance.AddInList.ContainsKey(uuid));
        }

        [Fact]
        public void OfflineTemplatesAreOfferedAndOnlyTheirNamesCanBeChosen()
        {
            // What the application controller sets up when the ribbon resets.
            KnownType.InitializeTypes();
            var combo = (RibbonComboBox)_host.Control("comboBoxRibbonNewReqTemplate");
            combo.Enabled = true;
            ((InnoreqRibbon)_host.Ribbon).AddOflineTemplates();

            // Each type heads the list of its templates; the first template is chosen.
            Assert.Equal(KnownType.OfflineTemplates.SelectMany(t => new[] { t.InternationalizedText }.Concat(t.OfflineTemplateList)), combo.Items.Select(i => i.Label));
            Assert.Equal(KnownType.OfflineTemplates[0].OfflineTemplateList[0], combo.Text);

            // Choosing a type's heading chooses its first template.
            combo.PerformTextChanged(KnownType.OfflineTemplates[1].InternationalizedText);
            Assert.Equal(KnownType.OfflineTemplates[1].OfflineTemplateList[0], combo.Text);

            combo.PerformTextChanged("no such template");
            Assert.Null(combo.Text);
        }

        [Fact]
        public void FlowTextKeepsItsSpacesInEverySpan()
        {
            var ribbon = (InnoreqRibbon)_host.Ribbon;
            const string preserve = "xml:space=\"preserve\" ";

            Assert.Equal("<Paragraph><Span " + preserve + "Foreground=\"Red\"><Span " + preserve + "FontWeight=\"Bold\"> a  b </Span></Span><Span " + preserve + "x=\"1\">c</Span></Paragraph>",
                ribbon.AddSpacePreservation("<Paragraph><Span Foreground=\"Red\"><Span FontWeight=\"Bold\"> a  b </Span></Span><Span " + preserve + "x=\"1\">c</Span></Paragraph>"));
        }
    }
}
