/*
 * Tests the JanusTree grid under Mono's WinForms. The XDisplay fixture makes sure an X display
 * exists before any test runs. NodeList gives the grid columns that read each node through
 * ITableElementNode. The Node and Shown helpers build single-cell elements and read back the UUIDs
 * of the rows the grid shows. One test checks that the chosen-UUID map and the filter row together
 * decide which rows are visible. The other checks that typing in the filter row raises
 * ApplyFilterStarted once, even after the grid has been filled twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using SOLNONEX.Office.JanusView;
using SOLNONEX.Office.Shared.Classes;
using SOLNONEX.Office.Shared.Converters;
using SOLNONEX.Office.Shared.Enums;
using SOLNONEX.Office.Shared.Interfaces;
using Xunit;

namespace SOLNONEX.Office.Tests
{
    /// <summary>
    /// WinForms under Mono needs an X display. Without one, a virtual one (Xvfb) is started; it ends
    /// by itself a few seconds after the test process, its client, has gone.
    /// </summary>
    public sealed class XDisplay
    {
        /// <summary>
        /// Sets a variable in the C library's environment; a nonzero third argument overwrites any
        /// existing value.
        /// </summary>
        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        public XDisplay()
        {
            // A DISPLAY already set is used as is; an empty one counts as unset.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            // With -displayfd 1, Xvfb picks a free display number and writes it to standard
            // output. Standard output is redirected so the next line can read that number.
            var xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp -terminate 5") { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until Xvfb prints the number; for example, "1" sets DISPLAY to ":1".
            setenv("DISPLAY", ":" + xvfb.StandardOutput.ReadLine(), 1);
        }
    }

    /// <summary>
    /// xUnit creates one XDisplay before this class's tests run and shares it among them.
    /// </summary>
    public class JanusTreeTests : IClassFixture<XDisplay>
    {
        /// <summary>
        /// The node list with its columns read through the node's interface: the list's own columns
        /// read TableElementNode's indexer, which needs WPF's converters (not under Mono).
        /// </summary>
        class NodeList : TableElementNodeList, ITypedList
        {
            /// <summary>
            /// Builds one descriptor per name in Columns, so the grid binds exactly the columns the
            /// list declares.
            /// </summary>
            PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors) =>
                new PropertyDescriptorCollection(Columns.Select(c => (PropertyDescriptor)new Column(c)).ToArray());

            string ITypedList.GetListName(PropertyDescriptor[] listAccessors) => "";

            class Column : PropertyDescriptor
            {
                public Column(string name) : base(name, null) { }
                public override Type ComponentType => typeof(ITableElementNode);
                public override bool IsReadOnly => true;
                public override Type PropertyType => typeof(string);
                public override bool CanResetValue(object component) => false;
                public override void ResetValue(object component) { }
                public override void SetValue(object component, object value) { }
                public override bool ShouldSerializeValue(object component) => false;
                public override object GetValue(object component)
                {
                    var element = ((ITableElementNode)component).Element;
                    // "UUID" comes from the element itself; any other name comes from the cell of
                    // that name, or null when there is no such cell.
                    return Name == "UUID" ? element.UUID : element.GetCell(Name)?.Value;
                }
            }
        }

        /// <summary>
        /// The element gets one cell, under the named-element column, whose value is name.
        /// </summary>
        static TableElementNode Node(string uuid, string name)
        {
            var element = new TableElement { UUID = uuid };
            string column = KVattrToString.ElNamedElementName;
            element.Cells.Add(column, new TableCell(column, name, "Name", TYPE.String, element, false, column) { Identifier = column });
            return new TableElementNode(element, null, true, null);
        }

        /// <summary>
        /// Reads rows from index 0 until GetRow returns null, at most 100, and returns their UUIDs
        /// in display order.
        /// </summary>
        static string[] Shown(JanusTree tree) =>
            Enumerable.Range(0, 100).Select(tree.GridEX.GetRow).TakeWhile(r => r != null).Select(r => ((ITableElementNode)r.DataRow).Element.UUID).ToArray();

        [Fact]
        public void TheGridShowsTheChosenElementsThatMeetTheFilterRow()
        {
            var list = new NodeList();
            foreach (var node in new[] { Node("A", "alpha"), Node("B", "beta"), Node("C", "gamma") })
                list.AddTableElement(node);
            var tree = new JanusTree();
            tree.FillMe(list, false);
            var chosen = new Dictionary<string, bool> { { "A", true }, { "B", false }, { "C", true } };

            // The list shows the elements marked true.
            tree.ShowTheseUUIDS(chosen);
            // B is marked false, so only A and C appear.
            Assert.Equal(new[] { "A", "C" }, Shown(tree));

            // Text in the filter row narrows them; cleared, the row filters no more.
            tree.GridEX.FilterRow.Cells[KVattrToString.ElNamedElementName].Text = "GAM";
            tree.ShowTheseUUIDS(chosen);
            // Only "gamma" holds "GAM" once case is ignored, so C is the single row left.
            Assert.Equal(new[] { "C" }, Shown(tree));
            tree.ClearFilterRow();
            Assert.Equal(new[] { "A", "C" }, Shown(tree));
        }

        [Fact]
        public void TextTypedInTheFilterRowFiltersOnceHoweverOftenTheGridWasFilled()
        {
            var list = new NodeList();
            list.AddTableElement(Node("A", "alpha"));
            var tree = new JanusTree();
            tree.FillMe(list, false);
            // A second fill must not add a second filter hookup.
            tree.FillMe(list, false);
            int filtered = 0;
            // Counts filter starts only after both fills.
            tree.ApplyFilterStarted += (s, e) => filtered++;

            // The user types in the grid's filter row.
            tree.GridEX.Controls.OfType<System.Windows.Forms.DataGridView>().Last().Rows[0].Cells[0].Value = "al";
            // One edit in the embedded DataGridView's filter cell must start exactly one filter.
            Assert.Equal(1, filtered);
        }
    }
}
