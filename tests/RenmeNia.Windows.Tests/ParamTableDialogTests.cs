using System.Linq;
using RenmeNia.Windows.StandardDialog;
using Xunit;

namespace RenmeNia.Windows.Tests
{
    // The parameter-table dialog keeps its text and its table in step through this view model.
    public class ParamTableDialogTests
    {
        private static string[] Rows(ParamTableDialogViewModel vm)
        {
            return vm.ListParams.Select(p => p.Flag + "|" + p.Argument + "|" + p.SelectedOperator + "|" + p.Value).ToArray();
        }

        [Fact]
        public void TextIsSplitIntoRowsAndWrittenBackUnchanged()
        {
            var vm = new ParamTableDialogViewModel { ParamString = "-i a=1 b=2" };

            Assert.Equal(new[] { "-i|a|=|1", "|b|=|2" }, Rows(vm));
            Assert.Equal("-i a=1 b=2", vm.ParamString);
        }

        [Fact]
        public void QuotedValueWithSpacesStaysOneValue()
        {
            var vm = new ParamTableDialogViewModel { ParamString = "src=\"my file.cpp\" -v" };

            Assert.Equal("|src|=|my file.cpp", Rows(vm)[0]);
            Assert.StartsWith("src=\"my file.cpp\"", vm.ParamString);
        }

        [Fact]
        public void TableEditsReachTheText()
        {
            var vm = new ParamTableDialogViewModel { ParamString = "a=1 b=2" };

            vm.ListParams[1].Value = "x y";

            Assert.Equal("a=1 b=\"x y\"", vm.ParamString);
        }

        [Fact]
        public void SwitchingToTheTableTabParsesTheText()
        {
            var vm = new ParamTableDialogViewModel { ParamString = "a=1" };
            vm.ListParams.Clear();

            vm.SelectedTabIndex = 0;

            Assert.Equal(new[] { "|a|=|1" }, Rows(vm));
        }
    }
}
