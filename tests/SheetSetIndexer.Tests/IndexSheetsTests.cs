/*
 * Each test runs INDEXSHEETS through the host's RunCommand on a temporary sheet set file and
 * drives the command's dialog from Application.Idle. Run writes the same XML to the file each
 * time, opens it a given number of times in a new manager, and takes one scripted step on the form
 * named IndexerForm per idle turn. Any open form whose type has a private msgbox_text field is
 * closed, and its text is recorded, before any step runs. The tests then check the recorded
 * messages and title, and read the file back to see what was committed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ACSMCOMPONENTS18Lib;
using Xunit;

namespace SheetSetIndexer.Tests
{
    /// <summary>
    /// Runs INDEXSHEETS as the AutoCAD stand-in does, on a sheet set file, and drives its dialog.
    /// </summary>
    public class IndexSheetsTests : IDisposable
    {
        /// <summary>
        /// The file order of the five sheets is G-001, A-101, S-101, S-201 (two subsets deep),
        /// E-101, which is also the order Descendants("Sheet") gives; the tests expect A-101's
        /// IndexNo of 7 to be overwritten by the numbering.
        /// </summary>
        private const string SheetSet =
            "<SheetSet Name=\"Tower\"><Sheet Name=\"G-001\"/>"
            + "<Sheet Name=\"A-101\"><Property Name=\"IndexNo\" Value=\"7\" Flags=\"CUSTOM_SHEET_PROP\"/></Sheet>"
            + "<Subset Name=\"Structure\"><Sheet Name=\"S-101\"/><Subset Name=\"Piles\"><Sheet Name=\"S-201\"/></Subset></Subset>"
            + "<Sheet Name=\"E-101\"/></SheetSet>";

        // what the message boxes said, and the dialog's title, while the command ran
        private readonly List<string> messages = new List<string>();
        private string title;

        /// <summary>
        /// GetTempFileName creates the empty file at once; xUnit builds a new instance for each
        /// test, so each test has its own file, which Dispose deletes.
        /// </summary>
        private readonly string fileName = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(fileName);
        }

        [Fact]
        public void IndexSheetsOpensTheDialogOnlyForOneSheetSet()
        {
            // With no database open, the command only shows a message and no dialog appears, so
            // title stays null.
            Run(0);
            Assert.Equal(new[] { "No Sheet Set open!" }, messages);
            Assert.Null(title);

            // Opening the same file twice gives two databases, because OpenDatabase adds one on
            // every call.
            Run(2);
            Assert.Equal(new[] { "More than one Sheet Set opened, please close other Sheet Sets!" }, messages);
            Assert.Null(title);

            Run(1);
            Assert.Empty(messages);
            Assert.Equal("Tower", title);
        }

        [Fact]
        public void IndexSheetsNumbersEverySheetInOrder()
        {
            string count = null;
            string name = null;
            // Starting at 5 over five sheets gives 5 to 9, so the count field ends at 9; the last
            // step reads the fields after the click has filled them.
            Run(1, dialog => Set(dialog, "txtFirstNumber", "5"), dialog => Click(dialog, "btnAddToSheets"),
                dialog => { count = Find(dialog, "txtSheetCount").Text; name = Find(dialog, "txtSheetSetProperty").Text; });

            Assert.Empty(messages);
            Assert.Equal(new[] { "5", "6", "7", "8", "9" }, XElement.Load(fileName).Descendants("Sheet").Select(sheet => Property(sheet, "IndexNo")));
            Assert.Equal("9", count);
            Assert.Equal("TotalSheets", name);

            // the file can't be written while another holds it: the error is shown, and the sheet set is unlocked for a retry
            FileStream reader = null;
            // The reader shares the file only for reading, so the first commit fails and shows one
            // error; the retry uses the dialog's first number as it opened, which gives 1 to 5.
            Run(1, dialog => reader = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read),
                dialog => Click(dialog, "btnAddToSheets"), dialog => reader.Dispose(), dialog => Click(dialog, "btnAddToSheets"));

            Assert.StartsWith("Error: ", messages.Single());
            Assert.Equal(new[] { "1", "2", "3", "4", "5" }, XElement.Load(fileName).Descendants("Sheet").Select(sheet => Property(sheet, "IndexNo")));
        }

        [Fact]
        public void IndexSheetsRefusesAnEmptyNameOrAFirstNumberThatIsNoInteger()
        {
            Run(1, dialog => Set(dialog, "txtIndexPropertyName", ""), dialog => Click(dialog, "btnAddToSheets"),
                dialog => Set(dialog, "txtIndexPropertyName", "IndexNo"), dialog => Set(dialog, "txtFirstNumber", "1.5"),
                dialog => Click(dialog, "btnAddToSheets"));

            Assert.Equal(new[] { "Enter sheet index property name", "Illegal value entered for first index" }, messages);
            // Comparing the raw text shows the file was never saved, since an XElement save would
            // not reproduce the string exactly.
            Assert.Equal(SheetSet, File.ReadAllText(fileName));
        }

        [Fact]
        public void AddPropertyToSheetSetStoresTheCount()
        {
            // Indexing the sheets first fills the count and the property name; the later values
            // then replace them before the count is stored on the sheet set.
            Run(1, dialog => Click(dialog, "btnAddToSheets"), dialog => Set(dialog, "txtSheetSetProperty", "Sheets"),
                dialog => Set(dialog, "txtSheetCount", "12"), dialog => Click(dialog, "btnAddToSheetSet"));

            Assert.Empty(messages);
            Assert.Equal("12", Property(XElement.Load(fileName), "Sheets"));

            // the file can't be written while another holds it: the error is shown, and the sheet set is unlocked for a retry
            FileStream reader = null;
            Run(1, dialog => Click(dialog, "btnAddToSheets"), dialog => reader = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read),
                dialog => Click(dialog, "btnAddToSheetSet"), dialog => reader.Dispose(),
                dialog => Click(dialog, "btnAddToSheets"), dialog => Click(dialog, "btnAddToSheetSet"));

            Assert.StartsWith("Error: ", messages.Single());
            // The retry goes through the indexing again, which restores the defaults TotalSheets
            // and 5 before they are stored.
            Assert.Equal("5", Property(XElement.Load(fileName), "TotalSheets"));
        }

        [Fact]
        public void AddPropertyToSheetSetRefusesABadCountOrAnEmptyName()
        {
            Run(1, dialog => Click(dialog, "btnAddToSheets"),
                dialog => Set(dialog, "txtSheetCount", "4"), dialog => Click(dialog, "btnAddToSheetSet"),
                dialog => Set(dialog, "txtSheetCount", "five"), dialog => Click(dialog, "btnAddToSheetSet"),
                dialog => Set(dialog, "txtSheetCount", "5"), dialog => Set(dialog, "txtSheetSetProperty", ""),
                dialog => Click(dialog, "btnAddToSheetSet"));

            // The double space is matched exactly, as the command shows it.
            Assert.Equal(new[] { "Enter a sheet count  value greater than or equal to 5", "Illegal value entered for sheet count",
                "Enter name of sheet set property" }, messages);
            // None of the three refused clicks stored anything on the sheet set.
            Assert.Null(Property(XElement.Load(fileName), "TotalSheets"));
        }

        /// <summary>
        /// Write the sheet set file, open it that many times in a new manager, run INDEXSHEETS from the host,
        /// and take the steps on its dialog, one an idle turn, then close it; message boxes are noted and closed.
        /// </summary>
        private void Run(int openCount, params Action<Form>[] steps)
        {
            // Rewriting the file on every Run lets a second Run in one test start again from the
            // unchanged sheet set.
            File.WriteAllText(fileName, SheetSet);
            AcSmSheetSetMgrClass manager = new AcSmSheetSetMgrClass();
            for (int i = 0; i < openCount; i++)
            {
                manager.OpenDatabase(fileName);
            }
            messages.Clear();
            title = null;

            int next = 0;
            bool busy = false;
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add((string)text.GetValue(form));
                        form.Close();
                        return;
                    }
                }
                Form dialog = Application.OpenForms["IndexerForm"];
                // busy stops a step from running inside another one while a modal message box
                // pumps idle events; message boxes are checked first, so they are still recorded
                // and closed during such a step.
                if (dialog == null || busy)
                {
                    return;
                }
                title = dialog.Text;
                busy = true;
                if (next < steps.Length)
                {
                    steps[next++](dialog);
                }
                else
                {
                    // When the steps run out, the dialog is closed so that the command, which
                    // RunCommand waits on, can end.
                    dialog.Close();
                }
                busy = false;
            };
            Application.Idle += idle;
            try
            {
                AcadHost.Program.RunCommand("INDEXSHEETS");
            }
            finally
            {
                // Removing the handler keeps a later Run from adding a second one to the same Idle
                // event.
                Application.Idle -= idle;
            }
        }

        private static Control Find(Form dialog, string name)
        {
            // searchAllChildren finds controls nested in panels or groups; Single throws unless
            // the name matches exactly one control.
            return dialog.Controls.Find(name, true).Single();
        }

        private static void Set(Form dialog, string name, string text)
        {
            Find(dialog, name).Text = text;
        }

        private static void Click(Form dialog, string name)
        {
            ((Button)Find(dialog, name)).PerformClick();
        }

        private static string Property(XElement component, string name)
        {
            // A missing property gives null; SingleOrDefault throws if two Property elements share
            // the name.
            return component.Elements("Property").Where(property => (string)property.Attribute("Name") == name)
                .Select(property => (string)property.Attribute("Value")).SingleOrDefault();
        }
    }
}
