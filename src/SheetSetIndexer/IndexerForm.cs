using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.EditorInput;

using ACSMCOMPONENTS18Lib;

namespace SheetSetIndexer
{
    public partial class IndexerForm : Form
    {
        /// <summary>
        /// Filled in the constructor and used as the form title.
        /// </summary>
        private string sheetsetName = "";
        /// <summary>
        /// Matches the default text of txtIndexPropertyName.
        /// </summary>
        private string indexPropertyName = "IndexNo";
        /// <summary>
        /// Copied into txtSheetSetProperty after indexing, so it serves as that field's suggested
        /// name.
        /// </summary>
        private string sheetSetPropertyName = "TotalSheets";

        /// <summary>
        /// Starting number for the first sheet. Zero and negative values are accepted.
        /// </summary>
        private int firstIndex = 1;

        // this will eventually be the total number of sheets
        private int sheetCount = 0;

        // private reference objects
        private IAcSmEnumDatabase dbIter = null;
        private IAcSmDatabase db = null;
        private AcSmSheetSet ss = null;

        /// <summary>
        /// The database must be non-null, because GetSheetSet is called on it directly.
        /// </summary>
        public IndexerForm(IAcSmDatabase database)
        {
            InitializeComponent();

            // get these as references
            db = database;
            ss = db.GetSheetSet();

            // set form text
            sheetsetName = ss.GetName();
        }

        /// <summary>
        /// Load form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormLoad(object sender, EventArgs e)
        {
            // Replaces the designer title "Index Sheets" with the sheet set name.
            this.Text = sheetsetName;
        }

        private void btnAddToSheets_Click(object sender, EventArgs e)
        {
            // check for custom property
            if (string.IsNullOrEmpty(txtIndexPropertyName.Text))
            {
                MessageBox.Show("Enter sheet index property name");
            }
            else
            {
                // Taken as typed. A name of only spaces passes the empty check.
                indexPropertyName = txtIndexPropertyName.Text;

                //valid name
                //check for int
                try
                {
                    // Throws on empty, non-numeric or out-of-range text. The catch handles all of
                    // these the same way.
                    firstIndex = int.Parse(txtFirstNumber.Text);
                }
                catch
                {
                    MessageBox.Show("Illegal value entered for first index");
                    // Returns before IndexSheets runs, so nothing is written and firstIndex keeps
                    // its earlier value.
                    return;
                }
                
                //do the work
                IndexSheets();

            }
        }

        private void btnAddToSheetSet_Click(object sender, EventArgs e)
        {
            // valid must be an int value
            try
            {
                // int.Parse failures land in the catch below. The name check runs only after the
                // number parses, so a bad number is reported first.
                int value = int.Parse(txtSheetCount.Text);

                // must be at least as big as count for sheets
                if (value < sheetCount)
                {
                    // sheetCount here is the last index written. If sheets were numbered 1 to 12,
                    // only 12 or more is accepted.
                    MessageBox.Show("Enter a sheet count  value greater than or equal to " + sheetCount.ToString());
                    return;
                }

                //check custom proeprty
                else if (string.IsNullOrEmpty(txtSheetSetProperty.Text))
                {
                    MessageBox.Show("Enter name of sheet set property");
                    return;
                }
                else
                {
                    //set as class variable
                    sheetCount = value;
                    // has name
                    sheetSetPropertyName = txtSheetSetProperty.Text;

                }
                

            }
            catch
            {
                MessageBox.Show("Illegal value entered for sheet count");
                return;
            }

            // go to the add function
            AddSheetSetProperty();

        }

        /// <summary>
        /// Index/number sheets starting at the name first index
        /// </summary>
        private void IndexSheets()
        {
            // Counting starts at firstIndex and rises by one per sheet. With firstIndex 1 and 12
            // sheets, the sheets get 1 to 12 and sheetCount ends at 13. The decrement below turns
            // that into 12.
            sheetCount = firstIndex;

            if (ss != null && db != null)
            {
                // Edits happen only while the database is locked. Any exception unlocks it with
                // false, so the changes are not committed.
                try
                {
                    // lock database
                    db.LockDb(db);

                    // Covers only the top level. Sheets inside subsets are reached through
                    // recursion in LoopThroughSheets.
                    IAcSmEnumComponent enumerator = ss.GetSheetEnumerator();

                    // loop through all sheets
                    LoopThroughSheets(enumerator, ss);

                    // unlock database
                    db.UnlockDb(db, true);

                    // set up buttons
                    btnAddToSheetSet.Enabled = true;
                    // Sheets must be indexed before the sheet set property can be added.
                    // AddSheetSetProperty switches the buttons back.
                    btnAddToSheets.Enabled = false;

                    // decrement count so next value of the counter if for sheetset property

                    sheetCount--;
                    txtSheetCount.Text = sheetCount.ToString();

                    // set sheet set property text
                    txtSheetSetProperty.Text = sheetSetPropertyName;
                    

                }
                catch(System.Exception ex)
                {
                    // unlock database without committing
                    db.UnlockDb(db, false);

                    MessageBox.Show("Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sheet enumeration.  This function recursively goes through the sheet set hierarchy.
        /// </summary>
        /// <param name="compEnum"></param>
        private void LoopThroughSheets(IAcSmEnumComponent compEnum, AcSmSheetSet ss)
        {
            // All recursion levels share sheetCount, so numbering continues depth-first across
            // subsets in enumeration order.
            IAcSmComponent comp;
            string propName;

            AcSmCustomPropertyValue propVal = null;
            // Created once per call, not once per sheet.
            AcSmCustomPropertyValue newPropVal = new AcSmCustomPropertyValue();


            // get first sheetset item from enumeration
            comp = compEnum.Next();
            
            // loop through the list
            while (comp != null)
            {
                // get property enumerator
                IAcSmEnumProperty propEnum = comp.GetCustomPropertyBag().GetPropertyEnumerator();

                // check to see if this is a sheet (leaf node) or subset (container)
                if (comp.GetTypeName().ToLower() == "AcSmSheet".ToLower())
                {
                    // Type names are compared case-insensitively. Components that are neither
                    // sheets nor subsets are skipped, but the loop still advances past them.
                    AcSmSheet aSheet = (AcSmSheet)comp;

                    // get sheet name
                    string sheetName;
                    sheetName = aSheet.GetName();

                    // for debugging
                    if (sheetName == sheetsetName)
                    {
                        // Fires only when a sheet has the same name as the sheet set, and has no
                        // other effect.
                        MessageBox.Show("Found");
                    }

                    // track if we find it
                    bool foundIt = false;
                    // Leaves only through the break on an empty property name.
                    while (true)
                    {
                        // reset variables
                        propName = "";
                        propVal = null;

                        // call next in enumeration
                        // one item at a time
                        propEnum.Next(out propName, out propVal);

                        // combine 2 steps
                        propVal = null;
                        // The value is fetched again by name from the sheet's own bag, replacing
                        // what the enumerator returned.
                        propVal = aSheet.GetCustomPropertyBag().GetProperty(propName);
                        
                        // end of list if no property name is returned from enumeration (done with loop)
                        if (string.IsNullOrEmpty(propName))
                        {
                            // An empty or null name marks the end of the sheet's properties.
                            break;
                        }

                        // see if this is the one we want
                        if (propName == indexPropertyName)
                        {
                            // If no property with this name exists on the sheet, the block after
                            // this loop adds it to the sheet set bag, flagged as a sheet property.
                            // It then calls UpdateSheetCustomProps to carry it to the sheets.
                            foundIt = true;

                            // set custom property value value as a sheet index property
                            // add new sheet property to the sheet
                            propVal.SetFlags(PropertyFlags.CUSTOM_SHEET_PROP);

                            // set value as string
                            propVal.SetValue(sheetCount.ToString());


                            // set the property in the sheet custom property bag
                            aSheet.GetCustomPropertyBag().SetProperty(propName, propVal);

                            propVal = null;

                        }
                    }
                    // check if we did
                    if (!foundIt)
                    {
                        // add this to the propVal
                        // create new sheetset property
                        IAcSmCustomPropertyBag bag = ss.GetCustomPropertyBag();

                        //custom property initialized
                        newPropVal.InitNew(bag);

                        // set custom property value value as a sheetset property
                        newPropVal.SetFlags(PropertyFlags.CUSTOM_SHEET_PROP);

                        // set value as string
                        newPropVal.SetValue(sheetCount.ToString());

                        //add new property to the sheet set
                        bag.SetProperty(indexPropertyName, newPropVal);

                        // update all custom properties in the sheet set
                        ss.UpdateSheetCustomProps();


                        // destroy it since we did not find it
                        newPropVal = null;

                    }
                    


                    // increment sheet count
                    sheetCount++;
                    
                }
                else if (comp.GetTypeName().ToLower() == "AcSmSubset".ToLower())
                {
                    AcSmSubset aSubset = comp as AcSmSubset;
                    // Recursion depth follows the nesting of subsets.
                    LoopThroughSheets(aSubset.GetSheetEnumerator(), ss);
                }

                // Next must run on every path, or the loop never ends.
                comp = compEnum.Next();
            }
        }

        // Add a sheet set level property
        private void AddSheetSetProperty()
        {
            // Same guard as IndexSheets. The button reset at the end runs even when this write
            // fails or is skipped.
            if (ss != null && db != null)
            {
                try
                {
                    // lock database
                    db.LockDb(db);

                    
                    // create new sheetset property
                    AcSmCustomPropertyValue propVal = new AcSmCustomPropertyValue();

                    

                    // the bag
                    IAcSmCustomPropertyBag bag = ss.GetCustomPropertyBag();


                    //custom poperty initiallized
                    propVal.InitNew(bag);

                    // set custom property value value as a sheetset property
                    propVal.SetFlags(PropertyFlags.CUSTOM_SHEETSET_PROP);

                    // set value as string
                    propVal.SetValue(sheetCount.ToString());

                    //add new property to the sheet set
                    bag.SetProperty(sheetSetPropertyName, propVal);
     

                   

                    // unlock database
                    db.UnlockDb(db, true);

                    
                }
                catch (System.Exception ex)
                {
                    // unlock database without committing
                    db.UnlockDb(db, false);

                    MessageBox.Show("Error: " + ex.Message);
                }
            }
            // set up buttons
            btnAddToSheetSet.Enabled = false;
            // Allows another indexing pass, which writes the index values again.
            btnAddToSheets.Enabled = true;
        }

    }
}
