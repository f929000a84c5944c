/*
 * Tests for ViewModelMain that feed it tab-separated file text through ConvertHeader and
 * ConvertBody. They then check the validity flags, the error messages that name each failing
 * field, and the commands that filter the displayed records.
 */
using System.Linq;
using Xunit;

namespace FileStructureValidationWPF.Tests
{
    public class ViewModelMainTests
    {
        /// <summary>
        /// A tab-separated header line; tests change one field at a time with Replace, such as SAR
        /// to USD for the currency check.
        /// </summary>
        const string Header = "ABCD\t1234567890\tSA0380000000608010167519\tSAR\t20261213\t000000000300\t20261213\tREF001\t\t1-12345";

        // amount, ACC, NAME, BANK, DET, RET_CODE, MOL_BAS, MOL_HAL, MOL_OEA, MOL_DED, MOL_ID, TRN_REF, TRN_STATUS, TRN_DATE
        static string Record(string amount, string status = "SUCCESS")
        {
            // The four MOL values give 60 + 30 + 20 - 10 = 100, so Record("100") passes the amount
            // sum check and Record("99") does not.
            return amount + "\tSA1234\tJOHN\tBANK1\t\t\t60\t30\t20\t10\t1234567890\tTRN001\t" + status + "\t20261213";
        }

        // Reads a file's text the way OpenFileDialog does.
        static ViewModelMain Load(params string[] lines)
        {
            var vm = new ViewModelMain();
            // Splitting on '\r' and '\n' as separate characters leaves an empty entry between
            // every pair of lines, so "A\r\nB" becomes "A", "", "B". The view model is expected to
            // pass over these entries.
            string[] split = string.Join("\r\n", lines).Split("\r\n".ToCharArray());
            vm.ConvertHeader(split, '\t');
            vm.ConvertBody(split, '\t');
            return vm;
        }

        [Fact]
        public void ValidFileIsReadUpToTheEndLine()
        {
            // Amounts below one keep their fraction: 0,50 + 0,25 + 0,10 - 0,05 = 0,80.
            string belowOne = "0000,80\tSA1234\tJOHN\tBANK1\t\t\t0000,50\t0000,25\t0000,10\t0000,05\t1234567890\tTRN001\tSUCCESS\t20261213";
            // The empty line adds no record and the "-" line ends reading, so Record("0") after it
            // is expected to be left out. Three records remain, and the FAIL one still counts as
            // valid.
            var vm = Load(Header, Record("000000000100"), "", Record("100", "FAIL"), belowOne, "-", Record("0"));

            var header = Assert.Single(vm.HeaderDetailsList);
            Assert.True(header.VALID);
            Assert.Equal("Valid Header", header.Message);
            Assert.Equal(3, vm.BodyDetailsListDisplay.Count);
            Assert.All(vm.BodyDetailsListDisplay, r => Assert.True(r.VALID));
            Assert.All(vm.BodyDetailsListDisplay, r => Assert.Equal("Valid Record", r.Message));
            Assert.Equal("100", vm.BodyDetailsListDisplay[0].AMT);
            var fractions = vm.BodyDetailsListDisplay[2];
            // Leading zeros are expected to be trimmed down to a single digit before the comma.
            Assert.Equal(new[] { "0,80", "0,50", "0,25", "0,10", "0,05" },
                new[] { fractions.AMT, fractions.MOL_BAS, fractions.MOL_HAL, fractions.MOL_OEA, fractions.MOL_DED });
        }

        [Fact]
        public void HeaderFaultsNameTheField()
        {
            var wrongCurrency = Load(Header.Replace("SAR", "USD")).HeaderDetailsList[0];
            Assert.False(wrongCurrency.VALID);
            // After the prefix, each failing field is named and followed by a tab.
            Assert.Equal("Error field(s): 32A-CCY\t", wrongCurrency.Message);

            var tooShort = Load("ABCD\t1234567890").HeaderDetailsList[0];
            Assert.False(tooShort.VALID);
            Assert.StartsWith("Error field(s): ", tooShort.Message);
            Assert.Contains("MOL_ESTBID", tooShort.Message);

            var lettersInNumber = Load(Header.Replace("1234567890", "12345abcde")).HeaderDetailsList[0];
            Assert.Equal("Error field(s): ESTB_ID\t", lettersInNumber.Message);
        }

        [Fact]
        public void RecordFaultsNameEveryFailingField()
        {
            // The four-field line names every field it lacks. Record("0") fails both the amount
            // check and the sum check, while "1oo" reports only the amount and not the sum.
            var records = Load(Header, "100\tSA1234\tJOHN\tBANK1\t", Record("0"), Record("99"),
                Record("100").Replace("\t30\t", "\t30a\t"), Record("1oo")).BodyDetailsList;

            Assert.Equal(5, records.Count);
            Assert.All(records, r => Assert.False(r.VALID));
            Assert.Equal("Error field(s): RET_CODE\tMOL_BAS\tMOL_HAL\tMOL_OEA\tMOL_DED\tMOL_ID\tTRN_REF\tTRN_STATUS\tTRN_DATE\t",
                records[0].Message);
            Assert.Equal("Error field(s): 32B-AMT\t32B-AMT doesnt equal MOL_BAS + MOL_HAL + MOL_OEA - MOL_DED\t", records[1].Message);
            Assert.Equal("Error field(s): 32B-AMT doesnt equal MOL_BAS + MOL_HAL + MOL_OEA - MOL_DED\t", records[2].Message);
            Assert.Equal("Error field(s): MOL_HAL\t", records[3].Message);
            Assert.Equal("Error field(s): 32B-AMT\t", records[4].Message);
        }

        [Fact]
        public void AllValidAndFailedFilterTheRecords()
        {
            var vm = Load(Header, Record("100"), Record("99"), Record("100", "FAIL"));

            // Valid keeps the records that passed their checks whatever their TRN_STATUS, Error
            // keeps only the unbalanced 99 record, and All restores the full list.
            vm.ValidClickCommand.Execute(null);
            Assert.Equal(new[] { "SUCCESS", "FAIL" }, vm.BodyDetailsListDisplay.Select(r => r.TRN_STATUS));
            vm.ErrorClickCommand.Execute(null);
            Assert.Equal("99", Assert.Single(vm.BodyDetailsListDisplay).AMT);
            vm.AllClickCommand.Execute(null);
            Assert.Equal(vm.BodyDetailsList, vm.BodyDetailsListDisplay);
        }

        [Fact]
        public void FillHeaderAddsTheTestHeader()
        {
            var vm = Load(Header);

            vm.FillHeaderDetails.Execute(null);

            Assert.Equal(2, vm.HeaderDetailsList.Count);
            Assert.Equal("Test", vm.HeaderDetailsList[1].DEST_ID);
        }
    }
}
