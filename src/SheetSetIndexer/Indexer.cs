using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using ACSMCOMPONENTS18Lib;

namespace SheetSetIndexer
{
    /// <summary>
    /// Runs the INDEXSHEETS command. It opens the form only when exactly one sheet set is open in
    /// the sheet set manager.
    /// </summary>
    public class Indexer
    {
        /// <summary>
        /// Add custom properties to all sheets in the active sheet set
        /// </summary>
        [CommandMethod("INDEXSHEETS")]
        public void IndexSheets()
        {
            // create ien object in the sheetset dll
            //NOTE* this will not work with different versions of APIs
            AcSmSheetSetMgr CSheetSetMgr = (AcSmSheetSetMgr)System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(new Guid("DA236FEC-D990-4825-95FA-651AF4C2B407")));

            // ceate database iterator
            IAcSmEnumDatabase iter = CSheetSetMgr.GetDatabaseEnumerator(); //API

            // make sure we are lined up for the first item
            iter.Reset(); // API

            // get the first one
            IAcSmDatabase dataBase = iter.Next();

            // A null first item means the enumerator is empty, so no sheet set is open.
            if (dataBase == null)
            {
                // dialog if no sheet sets are open
                System.Windows.Forms.MessageBox.Show("No Sheet Set open!");
            }
            else
            {
                // get sheet set (note we do not need another for statement for the next items, since they are part of sheethset.
                AcSmSheetSet sheetSet = dataBase.GetSheetSet();

                // get the second one
                // if not null, we have more than one open
                IAcSmDatabase dataBase2 = null;
                // Any second database means more than one sheet set is open. The form then never
                // opens, because indexing works on a single sheet set.
                dataBase2 = iter.Next();    // API

                if (dataBase2 != null)
                {
                    // a dialog saying limit sheetsets
                    System.Windows.Forms.MessageBox.Show("More than one Sheet Set opened, please close other Sheet Sets!");
                }
                else
                {
                    // get ready for the next enumeration
                    iter.Reset();

                    // add the form for the work
                    // open form
                    IndexerForm frmIndex = new IndexerForm(dataBase);
                    // The form is modal, so the command returns only after the form closes.
                    frmIndex.ShowDialog();
                }

            }
            
        }
    }
}
