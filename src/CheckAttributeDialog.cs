/*
 * Builds a Revit window that groups the instances of a fixed list of categories into a tree, finds
 * their parameters with empty values, and lets the user fill or change values. Clicking a tree
 * node or a row in the missing-attribute list selects the elements in the model and fills two
 * grids: dataGridViewAtt lists empty parameters and dataGridViewAtt1 lists parameters that hold
 * values. Clicking a value cell places a text box or a Yes/No combo box over that cell, and what
 * the user enters is copied into the cell through the shared currentDataGrid, nRowIndex and
 * nColIndex fields. Each Apply button reads its grid's rows, finds the target element or element
 * list from the row Tag, and writes the values inside one Revit transaction. The
 * required-attribute settings are read again from AttConfigManager and ParameterManager each time
 * a check or grid fill runs, and rows for required parameters are painted red.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using QuavoRia.Models;
using SWF = System.Windows.Forms;
using WIN = System.Windows.Media;


namespace QuavoRia
{
    /// <summary>
    /// Needs a UIDocument at construction, which scans the model and builds the whole tree at once;
    /// CheckAttribute can run the check without the form being shown.
    /// </summary>
    public class CheckAttributeDialog : SWF.Form
    {
        /// <summary>
        /// Document whose elements are listed, selected and written to.
        /// </summary>
        private UIDocument uiDocument;
        /// <summary>
        /// The categories scanned into the tree, in the order their nodes appear.
        /// </summary>
        private List<BuiltInCategory> listCates;
        /// <summary>
        /// Groups of instances keyed by element name plus level name; the tree's group nodes and
        /// the check both read it.
        /// </summary>
        private Dictionary<string, List<Element>> mapElements;
        /// <summary>
        /// Result of the last check: one entry per category, parameter name and instance/type flag,
        /// holding the elements or family types with that parameter empty.
        /// </summary>
        private Dictionary<MyMultiKey, List<Element>> mapParameterToElements;
        /// <summary>
        /// Grid whose cell the overlay editors belong to; it is null when no cell is active.
        /// </summary>
        private DataGridView currentDataGrid;
        private int nRowIndex;
        private int nColIndex;
        /// <summary>
        /// What dataGridViewAtt1 was last filled from, either one Element or a List&lt;Element&gt;;
        /// buttonApply_Click reads it to decide whether it can refresh that grid.
        /// </summary>
        private Object objectBindtoDataGrid1;
        /// <summary>
        /// Key made of a category name, a parameter name and an instance/type flag, so the same
        /// parameter name is counted separately for instances and for family types.
        /// </summary>
        public class MyMultiKey
        {

            /// <summary>
            /// Category name as shown in the first column of the missing list.
            /// </summary>
            public string MainKey;
            /// <summary>
            /// Parameter name as shown in the second column of the missing list.
            /// </summary>
            public string SubKey;
            /// <summary>
            /// True for an instance parameter, false for a parameter read from the family type.
            /// </summary>
            public bool bInstanceType;
            public MyMultiKey()
            {
                this.MainKey = "";
                this.SubKey = "";
                this.bInstanceType = true;
            }
            public MyMultiKey(string mainKey, string subKey)
            {
                this.MainKey = mainKey;
                this.SubKey = subKey;
                this.bInstanceType = true;
            }
            public MyMultiKey(string mainKey, string subKey, bool bInstance)
            {
                this.MainKey = mainKey;
                this.SubKey = subKey;
                this.bInstanceType = bInstance;
            }
            /// <summary>
            /// Equal only when all three fields match; with GetHashCode this lets the key work in a
            /// Dictionary.
            /// </summary>
            public override Boolean Equals(Object obj)
            {
                if (!(obj is MyMultiKey)) return false;
                MyMultiKey key = (obj as MyMultiKey);
                if (MainKey.Equals(key.MainKey) && SubKey.Equals(key.SubKey)
                    && bInstanceType == key.bInstanceType) return true;
                return false;
            }
            public override int GetHashCode()
            {
                // Hashes the three fields joined into one string, for example ("墙", "Mark", true)
                // gives "墙_Mark_True", so keys that are equal under Equals get equal hashes.
                return string.Format("{0}_{1}_{2}", MainKey, SubKey, bInstanceType).GetHashCode();
            }

            /// <summary>
            /// Compares the same three fields as Equals.
            /// </summary>
            public static bool operator == (MyMultiKey k1, MyMultiKey k2)
            {
                if (k1.MainKey.Equals(k2.MainKey) && k1.SubKey.Equals(k2.SubKey)
                    && k1.bInstanceType == k2.bInstanceType) return true;
                return false;
            }

            public static bool operator != (MyMultiKey k1, MyMultiKey k2)
            {
                if(k1.MainKey.Equals(k2.MainKey) && k1.SubKey.Equals(k2.SubKey) && k1.bInstanceType == k2.bInstanceType)
                return false;
                return true;
            }
        }
        /// <summary>
        /// Input method context saved by textBox_Focused and put back on the text box by
        /// textBox_LostFocus.
        /// </summary>
        private IntPtr m_hImc;
        [DllImport("Imm32.dll")]
        public static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("Imm32.dll")]
        public static extern IntPtr ImmAssociateContext(IntPtr hWnd, IntPtr hIMC);
        [DllImport("Imm32.dll")]
        public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
        /// <summary>
        /// Background colour of rows for required parameters, set to pure red in the constructor.
        /// </summary>
        private System.Drawing.Color colorNeccesory;
        public CheckAttributeDialog(UIDocument uidoc)
        {
            // The cell text box is created in code instead of InitializeComponent; being added to
            // Controls before the grids puts it above them in the z-order, so it can cover a grid
            // cell.
            textBoxInCell = new TextBoxEx();
            this.textBoxInCell.Location = new System.Drawing.Point(72, 144);
            this.textBoxInCell.Name = "textBoxInCell";
            this.textBoxInCell.Size = new System.Drawing.Size(184, 21);
            this.textBoxInCell.TabIndex = 11;
            this.Controls.Add(this.textBoxInCell);
            InitializeComponent();
            colorNeccesory = System.Drawing.Color.FromArgb(255, 0, 0);
            // Both static maps are prepared before the grids use unit and label helpers.
            Utils.InitMap();
            AttributeDialog.InitParameterMap();
            nRowIndex = -1;
            nColIndex = -1;
            currentDataGrid = null;
            // Both grids share the same click and wheel handlers; the handlers tell them apart by
            // sender.
            dataGridViewAtt1 .CellClick += dataGridView_CellClick;
            dataGridViewAtt1.MouseWheel += dataGridView_MouseWheel;
            dataGridViewAtt.CellClick += dataGridView_CellClick;
            dataGridViewAtt.MouseWheel += dataGridView_MouseWheel;
            buttonConfig.Click += OnButtonConfig;
            // Both events write the picked Yes/No text into the active cell.
            comboBoxInCell.TextChanged += combobox_TextChanged;
            comboBoxInCell.SelectionChangeCommitted += combobox_TextChanged;
            textBoxInCell.KeyPress += textBox_KeyPress;
            textBoxInCell.GotFocus += textBox_Focused;
            textBoxInCell.LostFocus += textBox_LostFocus;
            textBoxInCell.TextChanged += textBox_TextChanged;

            uiDocument = uidoc;
            Categories cates = uiDocument.Document.Settings.Categories;
            IEnumerator ie = cates.GetEnumerator();
            // The shared category cache is filled here only while it is null, reading each
            // category's integer id as its BuiltInCategory value and storing the category's
            // display name.
            if (Utils.categoryMap == null)
            {
                Utils.categoryMap = new Dictionary<BuiltInCategory, string>();
                while (ie.MoveNext())
                {
                    Category c = (Category)ie.Current;
                    Utils.categoryMap.Add((BuiltInCategory)c.Id.IntegerValue, c.Name);
                }
            }
            // Columns: category, parameter name, instance or type, and count of affected elements.
            this.listViewAttMissing.Columns.Add("构件类型", 100);
            this.listViewAttMissing.Columns.Add("属性名称", 150);
            this.listViewAttMissing.Columns.Add("实例/类型", 100);
            this.listViewAttMissing.Columns.Add("数量", 100);
            this.listViewAttMissing.Click += OnListViewItemClick;
            this.treeView1.NodeMouseClick += OnClickTreeItem;
            // Fixed list of 21 categories; only instances of these appear in the tree and in the
            // check.
            listCates = new List<BuiltInCategory>();
            listCates.Add(BuiltInCategory.OST_Walls); // 墙
            listCates.Add(BuiltInCategory.OST_Floors); // 楼板
            listCates.Add(BuiltInCategory.OST_Doors); // 门
            listCates.Add(BuiltInCategory.OST_Windows); // 窗
            listCates.Add(BuiltInCategory.OST_Stairs); // 楼梯
            listCates.Add(BuiltInCategory.OST_StairsRailing);
            listCates.Add(BuiltInCategory.OST_Levels);
            listCates.Add(BuiltInCategory.OST_Ramps);
            listCates.Add(BuiltInCategory.OST_StructuralColumns);
            listCates.Add(BuiltInCategory.OST_SpecialityEquipment);
            listCates.Add(BuiltInCategory.OST_Rooms);
            listCates.Add(BuiltInCategory.OST_PipeCurves);
            listCates.Add(BuiltInCategory.OST_PipeAccessory);
            listCates.Add(BuiltInCategory.OST_PlumbingFixtures);
            listCates.Add(BuiltInCategory.OST_MechanicalEquipment);
            listCates.Add(BuiltInCategory.OST_Sprinklers);
            listCates.Add(BuiltInCategory.OST_DuctTerminal);
            listCates.Add(BuiltInCategory.OST_LightingFixtures);
            listCates.Add(BuiltInCategory.OST_ElectricalFixtures);
            listCates.Add(BuiltInCategory.OST_FireAlarmDevices);
            listCates.Add(BuiltInCategory.OST_ElectricalEquipment);
            mapElements = new Dictionary<string, List<Element>>();
            Dictionary<string, TreeNode> parentMap = new Dictionary<string, TreeNode>();
            // Tree has three levels: category node (Tag is the Category), group node (Tag is the
            // element list), and one leaf per element (Tag is the Element).
            foreach (BuiltInCategory cate in listCates)
            {
                string name = Utils.categoryMap[cate];
                TreeNode parentNode = treeView1.Nodes.Add(name);
                Category category = cates.get_Item (name);
                parentNode.Tag = category;
                // WhereElementIsNotElementType keeps instances only; family types are reached
                // later through each FamilyInstance's Symbol.
                List<Element> listCateEles = new FilteredElementCollector(uiDocument.Document)
                    .OfCategory(cate).WhereElementIsNotElementType().ToElements().ToList();
                foreach (Element ele in listCateEles)
                {
                    string s;
                    // The group key joins element name and level name, for example a wall named
                    // "常规 - 200mm" on level "标高 1" gives "常规 - 200mm_标高 1"; elements with no level
                    // use the bare name.
                    if (ele.LevelId != null && uiDocument.Document.GetElement(ele.LevelId) is Level level)
                    {
                        s = String.Format(ele.Name + "_" + level.Name);
                    }
                    else
                    {
                        s = ele.Name;
                    }
                    List<Element> eleLst = null;
                    TreeNode eleNode = null;
                    // mapElements is shared across categories, so an element whose key already
                    // exists, even from an earlier category, joins that group and its node under
                    // the earlier category node.
                    if (!mapElements.ContainsKey(s))
                    {
                        eleNode = parentNode.Nodes.Add(s);
                        eleLst = new List<Element>();
                        eleLst.Add(ele);
                        parentMap.Add(s, eleNode);
                    }
                    else
                    {
                        eleLst = mapElements[s];
                        eleLst.Add(ele);
                    }
                    mapElements[s] = eleLst;
                }
            }
            // Counts and leaves are added only after every category is scanned, because a group
            // can still grow while later categories are read; a group of 12 gets the text
            // "key(12)".
            Dictionary<string, TreeNode>.Enumerator parentIt = parentMap.GetEnumerator();
            while (parentIt.MoveNext())
            {
                List<Element> list = mapElements[parentIt.Current.Key];
                TreeNode node = parentIt.Current.Value;
                string t = node.Text;
                node.Text = String.Format ($"{t}({list.Count})");
                node.Tag = list;
                foreach (var item in list)
                {
                    TreeNode cNode = node.Nodes.Add(item.Name);
                    cNode.Tag = item;
                }
            }
            // Both overlay editors stay hidden until a value cell is clicked.
            comboBoxInCell.Hide();
            textBoxInCell.Hide();
            CenterToScreen();
        }
        /// <summary>
        /// Selects the given elements and zooms the view to them; with clear false the ids join the
        /// current selection instead of replacing it.
        /// </summary>
        public void HighLightElement(List<Element> arrEle, bool clear)
        {
            Transaction t = new Transaction(uiDocument.Document, "高亮显示");
            t.Start();
            // The ids are read, cleared if asked, extended, and then written back with
            // SetElementIds so the model selection changes.
            ICollection<ElementId> eleIDs = uiDocument.Selection.GetElementIds();
            if (clear)
            {
                eleIDs.Clear();
            }
            foreach (Element elem in arrEle)
            {
                eleIDs.Add(elem.Id);
            }
            uiDocument.Selection.SetElementIds(eleIDs);
            uiDocument.ShowElements(eleIDs);
            uiDocument.RefreshActiveView();
            t.Commit();
        }
        /// <summary>
        /// Single-element form of the method above, with the same steps.
        /// </summary>
        public void HighLightElement(Element ele, bool clear)
        {
            Transaction t = new Transaction(uiDocument.Document, "高亮显示");
            t.Start();
            ICollection<ElementId> eleIDs = uiDocument.Selection.GetElementIds();
            if (clear)
            {
                eleIDs.Clear();
            }
            eleIDs.Add(ele.Id);
            uiDocument.Selection.SetElementIds(eleIDs);
            uiDocument.ShowElements(eleIDs);
            uiDocument.RefreshActiveView();
            t.Commit();
        }
        /// <summary>
        /// Empties the model selection; both closing buttons call it so nothing stays selected
        /// after the form closes.
        /// </summary>
        public void UnHighLightElement()
        {
            Transaction t = new Transaction(uiDocument.Document, "高亮显示");
            t.Start();
            ICollection<ElementId> eleIDs = uiDocument.Selection.GetElementIds();
            eleIDs.Clear();
            uiDocument.Selection.SetElementIds(eleIDs);
            uiDocument.RefreshActiveView();
            t.Commit();
        }
        /// <summary>
        /// Passing a null sender runs the check without the "nothing found" message box; the result
        /// is true when no missing parameter was listed.
        /// </summary>
        public bool CheckAttribute()
        {
            buttonCheckAtt_Click(null, null);
            return listViewAttMissing.Items.Count == 0;
        }
        /// <summary>
        /// Every click first drops the active cell, because the grids are about to be refilled and
        /// the stored row and column would point at other rows.
        /// </summary>
        protected void OnClickTreeItem(object sender, TreeNodeMouseClickEventArgs e)
        {
            ResetCombobox();
            Object obj = e.Node.Tag;
            // Category nodes hold a Category, which matches none of the branches below, so
            // clicking them only resets the editors.
            if (obj == null) return;
            // A FamilyInstance takes the last branch; any other element (wall, floor, stair...)
            // takes the first.
            if (obj is Element && obj.GetType() != typeof(FamilyInstance))
            {
                Element ele = obj as Element;
                HighLightElement(ele, true);
                SetDataGrid(ele);
                SetDataGrid1(ele);
            }
            else if (obj is List<Element>)
            {
                List<Element> eleLst = obj as List<Element>;
                HighLightElement(eleLst, true);
                // For a group, the unfilled grid shows only the family type's empty parameters,
                // taken from the first instance; groups of other elements leave it empty, and the
                // filled grid shows merged values of the whole group.
                if (eleLst.Count > 0)
                {
                    Element familySymb = eleLst[0];
                    if(familySymb.GetType() == typeof(FamilyInstance))
                    {
                        // The FamilySymbol goes through SetDataGrid(Element), and as it is not a
                        // FamilyInstance only its own parameters are listed.
                        FamilySymbol s = (familySymb as FamilyInstance).Symbol;
                        SetDataGrid(s);
                    }
                    else
                    {
                        dataGridViewAtt.Rows.Clear();
                    }
                    SetDataGrid1(eleLst);
                }
                else
                {
                    dataGridViewAtt.Rows.Clear();
                    dataGridViewAtt1.Rows.Clear();
                }
            }
            else if (obj.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance s = obj as FamilyInstance;
                HighLightElement(s, true);
                SetDataGrid(s);
                SetDataGrid1(s);
            }
        }
        /// <summary>
        /// OK and Cancel do the same thing; values written by the Apply buttons are already
        /// committed and stay in the model.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            UnHighLightElement();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            UnHighLightElement();
            Close();
        }

        /// <summary>
        /// Records which grid and cell were clicked, then decides whether to show the Yes/No combo
        /// box, the text box, or neither.
        /// </summary>
        private void dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGrid = (DataGridView)sender;
            currentDataGrid = dataGrid;
            nRowIndex = e.RowIndex;
            nColIndex = e.ColumnIndex;
            // Header clicks give -1 indexes; they are still stored, so the overlay handlers return
            // early until a real cell is clicked.
            if (nRowIndex < 0 || nColIndex < 0) return;
            // Only the value column can be edited; clicks on name, type or unit columns hide both
            // editors.
            if (dataGrid.Columns[e.ColumnIndex].HeaderText.Equals("属性值"))
            {
                Object o = dataGrid.Rows[e.RowIndex].Tag;
                string attName = dataGrid.Rows[e.RowIndex].Cells[0].Value as string;
                Parameter p = null;
                List<Element> listEle = o as List<Element>;
                if (listEle != null)
                {
                    // For a group row the first element's parameter decides which editor is shown
                    // for the whole group.
                    p = Utils.GetElementOrFamilySymbolParameter(listEle[0], attName);
                }
                else
                {
                    Element ele = o as Element;
                    if (ele != null)
                    {
                        p = Utils.GetElementOrFamilySymbolParameter(ele, attName);
                    }
                }
                if (p != null)
                {
                    // The Yes/No test runs before the read-only test, so Yes/No cells always get
                    // the combo box.
                    if (p.Definition.ParameterType == ParameterType.YesNo)
                    {
                        SetComboboxItemInDataGrid(dataGrid, e.ColumnIndex, e.RowIndex);
                        textBoxInCell.Hide();
                        return;
                    }
                    else if (!dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
                    {
                        SetTextBoxItemInDataGrid(dataGrid, e.ColumnIndex, e.RowIndex);
                        comboBoxInCell.Hide();
                        return;
                    }
                }
            }
            comboBoxInCell.Hide();
            textBoxInCell.Hide();
        }
        /// <summary>
        /// The editors are placed once at the cell's position on click, so scrolling a grid would
        /// leave them over the wrong cell; the wheel hides them on the grid that owns them.
        /// </summary>
        private void dataGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            if (currentDataGrid == sender)
            {
                if (textBoxInCell.Visible == true)
                {
                    textBoxInCell.Hide();
                    return;
                }
                else if (comboBoxInCell.Visible == true)
                {
                    comboBoxInCell.Hide();
                }
            }
        }

        /// <summary>
        /// Scans every grouped element for parameters whose value is empty and lists them grouped
        /// by category, parameter name and instance/type, optionally only those named in the
        /// required-attribute settings.
        /// </summary>
        private void buttonCheckAtt_Click(object sender, EventArgs e)
        {
            AttConfigManager attConfigManager = new AttConfigManager(uiDocument.Document);
            ParameterManager parameterManager = new ParameterManager();
            List<ElementConfigModel> eleConfigLst = attConfigManager.LoadConfig();
            Dictionary<string, List<string>> eleConfig = parameterManager.LoadConfig();
            // The filter checkbox is hidden and starts checked, so unless code changes it only
            // required parameters are counted.
            if (checkBoxOnlyNeccesory.Checked)
            {
                // 只检测必要属性
                listViewAttMissing.Items.Clear();
                if ((eleConfigLst == null || eleConfigLst.Count == 0)
                    && (eleConfig == null || eleConfig.Count == 0))
                {
                    // 没有配置扩展属性或者必要属性
                    MessageBox.Show("没有配置扩展属性或者必要属性, 没有检测到任何需要填写的属性", "提示", MessageBoxButtons.OK);
                    return;
                }
            }
            // The result map is reused and emptied on each run, so the list always reflects the
            // latest scan.
            if (mapParameterToElements == null)
            {
                mapParameterToElements = new Dictionary<MyMultiKey, List<Element>>();
            }
            else
            {
                mapParameterToElements.Clear();
            }
            Dictionary<string, List<Element>>.Enumerator it = mapElements.GetEnumerator();
            while (it.MoveNext())
            {
                List<Element> listEle = it.Current.Value;
                int len = listEle.Count;
                for (int i = 0; i < len; ++i)
                {
                    Element ele = listEle[i];
                    ParameterMap map = ele.ParametersMap;
                    string cateName = ele.Category.Name;

                    // Settings are matched by the element's category display name.
                    ElementConfigModel attConfig = eleConfigLst.Find(t => cateName.Equals(t.categoryName));
                    List<string> necessaryAtts = null;
                    eleConfig.TryGetValue(cateName, out necessaryAtts);
                    IEnumerator ie1 = map.GetEnumerator();
                    while (ie1.MoveNext())
                    {
                        Parameter p = ie1.Current as Parameter;
                        string val = "";
                        // 检测
                        if (p.StorageType == StorageType.String)
                        {
                            // String parameters are read raw and all others through AsValueString;
                            // ElementId parameters are included here, while the grids skip them.
                            val = p.AsString();
                        }
                        else 
                        {
                            val = p.AsValueString();
                        }
                        if (val== null || val.Length <= 0)
                        {
                            string sName = p.Definition.Name;
                            if (!checkBoxOnlyNeccesory.Checked || isNeccesoryParam(sName, attConfig, necessaryAtts))
                            {
                                // For example, three walls with an empty required "Mark" end under
                                // one key ("墙", "Mark", instance) with a list of three walls.
                                MyMultiKey instanceKey = new MyMultiKey(cateName, sName);
                                if (mapParameterToElements.ContainsKey(instanceKey))
                                {
                                    // Same entry the indexer would return; the element is added to
                                    // its list.
                                    mapParameterToElements.First(t => t.Key.Equals(instanceKey)).Value.Add(ele);
                                }
                                else
                                {
                                    List<Element> list = new List<Element>();
                                    list.Add(ele);
                                    mapParameterToElements.Add(instanceKey, list);
                                }
                            }
                        }
                    }
                    // Type parameters are checked through each FamilyInstance's Symbol and stored
                    // under the same names with the instance flag false.
                    if (ele.GetType() == typeof(FamilyInstance))
                    {
                        FamilyInstance eleIns = ele as FamilyInstance;
                        FamilySymbol eleSymbol = eleIns.Symbol;
                        IEnumerator ie2 = eleSymbol.ParametersMap.GetEnumerator();
                        while (ie2.MoveNext())
                        {
                            Parameter p = ie2.Current as Parameter;
                            string val = "";
                            // 检测
                            if (p.StorageType == StorageType.String)
                            {
                                val = p.AsString();
                            }
                            else
                            {
                                val = p.AsValueString();
                            }
                            if (val == null || val.Length <= 0)
                            {
                                if (!checkBoxOnlyNeccesory.Checked || isNeccesoryParam(p.Definition.Name, attConfig, necessaryAtts))
                                {
                                    string sName = p.Definition.Name;
                                    MyMultiKey typeKey = new MyMultiKey(cateName, sName, false);
                                    if (mapParameterToElements.ContainsKey(typeKey))
                                    {
                                        KeyValuePair<MyMultiKey, List<Element>> kp = mapParameterToElements.First(t => t.Key.Equals(typeKey));
                                        // Many instances share one family type, so each type is
                                        // added once per key; ten doors of two types missing a
                                        // type parameter give a count of 2.
                                        if (!kp.Value.Exists(f=>f.Id.Equals(eleSymbol.Id)))
                                        {
                                            kp.Value.Add(eleSymbol);
                                        }
                                    }
                                    else
                                    {
                                        List<Element> list = new List<Element>();
                                        list.Add(eleSymbol);
                                        mapParameterToElements.Add(typeKey, list);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The list is rebuilt from the map; type rows are shaded gray and each row's Tag keeps
            // the element list for OnListViewItemClick.
            listViewAttMissing.Items.Clear();
            Dictionary<MyMultiKey, List<Element>>.Enumerator missingIt = mapParameterToElements.GetEnumerator();
            while (missingIt.MoveNext())
            {
                MyMultiKey key = missingIt.Current.Key;
                List<Element> list = missingIt.Current.Value;
                ListViewItem item = listViewAttMissing.Items.Add(key.MainKey);
                if (!key.bInstanceType)
                {
                    item.BackColor = System.Drawing.Color.LightGray;
                }
                item.Tag = list;
                item.SubItems.Add(key.SubKey);
                item.SubItems.Add(key.bInstanceType ? "实例" : "类型");
                item.SubItems.Add(String.Format ($"{list.Count}"));
            }
            // The message shows only for a real button click; CheckAttribute passes a null sender
            // and reads the empty list instead.
            if (mapParameterToElements.Count == 0 && sender != null)
                MessageBox.Show("没有检测到任何需要填写的属性", "提示", MessageBoxButtons.OK);
        }
        /// <summary>
        /// Turns a parameter into display text: strings raw, integers as plain numbers (so Yes/No
        /// reads "0" or "1" and 0 counts as filled), others formatted by AsValueString; null
        /// becomes "".
        /// </summary>
        private string getParameterValue(Parameter p)
        {
            string val = "";
            if (p.StorageType == StorageType.String)
            {
                val =  p.AsString();
            }
            else if (p.StorageType == StorageType.Integer)
            {
                val = string.Format("{0}", p.AsInteger());
            } else
            {
                val = p.AsValueString();
            }
            if (val == null) val = "";
            return val;
        }
        /// <summary>
        /// True when the name appears in the category's extended attribute list or in its
        /// required-name list; with no settings for the category it returns false.
        /// </summary>
        private bool isNeccesoryParam(string paramName, ElementConfigModel attConfig, List<string> necessaryAtts)
        {
            if (attConfig != null || necessaryAtts != null)
            {
                if (attConfig != null && attConfig.attList.Exists(t => t.attName.Equals(paramName))) return true;
                if (necessaryAtts != null && necessaryAtts.Contains(paramName)) return true;
                return false;
            }
            return false;
        }
        /// <summary>
        /// Refills the unfilled grid with the element's empty parameters, then, for a
        /// FamilyInstance, appends its family type's empty parameters below them.
        /// </summary>
        protected void SetDataGrid(Element e)
        {
            AttConfigManager attConfigManager = new AttConfigManager(uiDocument.Document);
            ParameterManager parameterManager = new ParameterManager();
            List<ElementConfigModel> eleConfigLst = attConfigManager.LoadConfig();
            Dictionary<string, List<string>> eleConfig = parameterManager.LoadConfig();
            string cateName = e.Category.Name;
            // The instance's category settings are also used to mark the type rows red.
            ElementConfigModel attConfig = eleConfigLst.Find(t => t.categoryName.Equals(cateName));
            List<string> necessaryAtts = null;
            if (eleConfig != null)
            {
                eleConfig.TryGetValue(cateName, out necessaryAtts);
            }
            dataGridViewAtt.Rows.Clear();
            // Each row's Tag is its own owner, the instance or the family type, so
            // buttonApply_Click writes each value to the right element.
            SetDataGrid(e, attConfig, necessaryAtts);
            if(e.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance eleIns = e as FamilyInstance;
                FamilySymbol eleSymbol = eleIns.Symbol;
                SetDataGrid (eleSymbol, attConfig, necessaryAtts);
            }
        }
        /// <summary>
        /// Adds one row per empty, non-reference parameter with a blank value cell for the user to
        /// fill.
        /// </summary>
        private void SetDataGrid(Element e, ElementConfigModel attConfig, List<string> necessaryAtts)
        {
            IEnumerator ie1 = e.ParametersMap.GetEnumerator();
            while (ie1.MoveNext())
            {
                Parameter p = ie1.Current as Parameter;
                if (p.StorageType == StorageType.ElementId) continue;
                string val = getParameterValue(p);
                if (val == null || val.Length <= 0)
                {
                    bool bNeccsoryParam = isNeccesoryParam(p.Definition.Name, attConfig, necessaryAtts);
                    string paraTypeName = "";
                    if (p.Definition.ParameterType != ParameterType.Invalid)
                    {
                        paraTypeName = LabelUtils.GetLabelFor(p.Definition.ParameterType);
                    }
                    // Column order is name, type label, value, unit; the Apply handlers read
                    // Cells[0] as the name and Cells[2] as the value.
                    string[] info = new string[4] { p.Definition.Name, paraTypeName, "", AttributeDialog.GetUnitNameByParameterType(uiDocument.Document, p.Definition.ParameterType) };
                    int rowIndex = this.dataGridViewAtt.Rows.Add(info);
                    this.dataGridViewAtt.Rows[rowIndex].Tag = e;
                    if (bNeccsoryParam)
                    {
                        dataGridViewAtt.Rows[rowIndex].DefaultCellStyle.BackColor = colorNeccesory;
                    }
                }
            }
        }
        /// <summary>
        /// Refills the filled grid with the parameters that have values, the instance's first and
        /// then its family type's.
        /// </summary>
        protected void SetDataGrid1(Element e)
        {
            AttConfigManager attConfigManager = new AttConfigManager(uiDocument.Document);
            ParameterManager parameterManager = new ParameterManager();
            List<ElementConfigModel> eleConfigLst = attConfigManager.LoadConfig();
            Dictionary<string, List<string>> eleConfig = parameterManager.LoadConfig();
            string cateName = e.Category.Name;
            ElementConfigModel attConfig = eleConfigLst.Find(t => t.categoryName.Equals(cateName));
            List<string> necessaryAtts = null;
            if (eleConfig != null)
            {
                eleConfig.TryGetValue(cateName, out necessaryAtts);
            }
            // Remembered so buttonApply_Click can rebuild this grid after writing.
            this.objectBindtoDataGrid1 = e;
            dataGridViewAtt1.Rows.Clear();
            ParameterMap map = e.ParametersMap;
            SetDataGrid1(e, map, attConfig, necessaryAtts);
            if (e.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance eleIns = e as FamilyInstance;
                FamilySymbol eleSymbol = eleIns.Symbol;
                ParameterMap map2 = eleSymbol.ParametersMap;
                SetDataGrid1(eleSymbol, map2, attConfig, necessaryAtts);
            }
        }
        private void SetDataGrid1(Element e, ParameterMap parameterMap, ElementConfigModel attConfig, List<string> necessaryAtts)
        {
            IEnumerator ie1 = parameterMap.GetEnumerator();
            while (ie1.MoveNext())
            {
                Parameter p = ie1.Current as Parameter;
                if (p.StorageType == StorageType.ElementId) continue;
                string val = getParameterValue(p);
                if (val != null && val.Length > 0)
                {
                    bool bNeccsoryParam = isNeccesoryParam(p.Definition.Name, attConfig, necessaryAtts);
                    // Numeric values lose their unit text, e.g. "3000 mm" becomes "3000", since
                    // the unit has its own column.
                    if (p.StorageType == StorageType.Double || p.StorageType == StorageType.Integer)
                    {
                        val = TrimValueUnit(val);
                    }
                    string paraTypeName = "";
                    if (p.Definition.ParameterType != ParameterType.Invalid)
                    {
                        paraTypeName = LabelUtils.GetLabelFor(p.Definition.ParameterType);
                    }
                    string[] info = new string[4] { p.Definition.Name, paraTypeName, val, AttributeDialog.GetUnitNameByParameterType(uiDocument.Document, p.Definition.ParameterType) };
                    int rowIndex = this.dataGridViewAtt1.Rows.Add(info);
                    this.dataGridViewAtt1.Rows[rowIndex].Tag = e;
                    if (bNeccsoryParam)
                    {
                        dataGridViewAtt1.Rows[rowIndex].DefaultCellStyle.BackColor = colorNeccesory;
                    }
                }
            }
        }
        /// <summary>
        /// Shows one empty parameter of one element, the one picked in the missing list.
        /// </summary>
        protected void SetDataGrid(Element e , Parameter p)
        {
            dataGridViewAtt.Rows.Clear();
            AttConfigManager attConfigManager = new AttConfigManager(uiDocument.Document);
            ParameterManager parameterManager = new ParameterManager();
            List<ElementConfigModel> eleConfigLst = attConfigManager.LoadConfig();
            Dictionary<string, List<string>> eleConfig = parameterManager.LoadConfig();
            string cateName = e.Category.Name;
            ElementConfigModel attConfig = eleConfigLst.Find(t => t.categoryName.Equals(cateName));
            List<string> necessaryAtts = null;
            eleConfig.TryGetValue(cateName, out necessaryAtts);
            string paraTypeName = "";
            if (p.Definition.ParameterType != ParameterType.Invalid)
            {
                paraTypeName = LabelUtils.GetLabelFor(p.Definition.ParameterType);
            }
            string[] info = new string[4] { p.Definition.Name, paraTypeName, "", AttributeDialog.GetUnitNameByParameterType(uiDocument.Document, p.Definition.ParameterType) };
            int rowIndex = this.dataGridViewAtt.Rows.Add(info);
            this.dataGridViewAtt.Rows[rowIndex].Tag = e;
            if (isNeccesoryParam(p.Definition.Name, attConfig, necessaryAtts))
            {
                dataGridViewAtt.Rows[rowIndex].DefaultCellStyle.BackColor = colorNeccesory;
            }
        }
        /// <summary>
        /// Shows one parameter for a whole group; the row Tag is the list, so buttonApply_Click
        /// writes the value to every element in it.
        /// </summary>
        protected void SetDataGrid(List<Element> arrEle, Parameter p)
        {
            dataGridViewAtt.Rows.Clear();
            if (arrEle.Count <= 0) return;
            AttConfigManager attConfigManager = new AttConfigManager(uiDocument.Document);
            ParameterManager parameterManager = new ParameterManager();
            List<ElementConfigModel> eleConfigLst = attConfigManager.LoadConfig();
            Dictionary<string, List<string>> eleConfig = parameterManager.LoadConfig();
            string cateName = arrEle[0].Category.Name;
            ElementConfigModel attConfig = eleConfigLst.Find(t => t.categoryName.Equals(cateName));
            List<string> necessaryAtts = null;
            eleConfig.TryGetValue(cateName, out necessaryAtts);
            string paraTypeName = "";
            if (p.Definition.ParameterType != ParameterType.Invalid)
            {
                paraTypeName = LabelUtils.GetLabelFor(p.Definition.ParameterType);
            }
            // The parameter comes from the first element only; for a row from the missing list it
            // is normally empty.
            string val = getParameterValue(p);
            string[] info = new string[4] { p.Definition.Name, paraTypeName, val, AttributeDialog.GetUnitNameByParameterType(uiDocument.Document, p.Definition.ParameterType) };
            int rowIndex = this.dataGridViewAtt.Rows.Add(info);
            this.dataGridViewAtt.Rows[rowIndex].Tag = arrEle;
            if (isNeccesoryParam(p.Definition.Name, attConfig, necessaryAtts))
            {
                dataGridViewAtt.Rows[rowIndex].DefaultCellStyle.BackColor = colorNeccesory;
            }
        }

        /// <summary>
        /// Fills the filled grid with one row per parameter name found on any element of the group,
        /// merging their values into one cell.
        /// </summary>
        protected void SetDataGrid1(List<Element> arrEle)
        {
            this.objectBindtoDataGrid1 = arrEle;
            dataGridViewAtt1.Rows.Clear();
            if (arrEle.Count <= 0) return;
            AttConfigManager attConfigManager = new AttConfigManager(uiDocument.Document);
            ParameterManager parameterManager = new ParameterManager();
            List<ElementConfigModel> eleConfigLst = attConfigManager.LoadConfig();
            Dictionary<string, List<string>> eleConfig = parameterManager.LoadConfig();
            string cateName = arrEle[0].Category.Name;
            ElementConfigModel attConfig = eleConfigLst.Find(t => t.categoryName.Equals(cateName));
            List<string> necessaryAtts = null;
            eleConfig.TryGetValue(cateName, out necessaryAtts);
            // Parameter name to the owners read for it, each paired with the value text.
            Dictionary<string, List<KeyValuePair<Element, string>>> mapParamToEle = new Dictionary<string, List<KeyValuePair<Element, string>>>();
            // Parameter name to the values actually read, used to stop reading once two differ.
            Dictionary<string, List<string>> mapParamToVal = new Dictionary<string, List<string>>();
            foreach (Element ele in arrEle)
            {
                IEnumerator ie1 = ele.ParametersMap.GetEnumerator();
                // 将字典先存了
                while (ie1.MoveNext())
                {
                    Parameter p = ie1.Current as Parameter;
                    string sName = p.Definition.Name;
                    if (!mapParamToEle.ContainsKey(sName))
                    {
                        mapParamToEle.Add(sName, new List<KeyValuePair<Element, string>>());
                        mapParamToVal.Add(sName, new List<string>());
                    }
                    // Instance values are read until two different non-empty values are found. Later
                    // instances are stored with "", which the summary loop below skips; the cell
                    // then shows "*多种*" either way.
                    if (mapParamToVal[sName].Where(v => v != "").Distinct().Count() < 2)
                    {
                        string val = getParameterValue(p);
                        mapParamToEle[sName].Add(new KeyValuePair<Element, string>(ele, val));
                        mapParamToVal[sName].Add(val);
                    }
                    else
                    {
                        mapParamToEle[sName].Add(new KeyValuePair<Element, string>(ele, ""));
                    }
                }
                if (ele.GetType() == typeof(FamilyInstance))
                {
                    FamilyInstance eleIns = ele as FamilyInstance;
                    FamilySymbol eleSymbol = eleIns.Symbol;
                    IEnumerator ie2 = eleSymbol.ParametersMap.GetEnumerator();
                    while (ie2.MoveNext())
                    {
                        Parameter p = ie2.Current as Parameter;
                        string sName = p.Definition.Name;
                        string val = getParameterValue(p);
                        if (!mapParamToEle.ContainsKey(sName))
                        {
                            mapParamToEle.Add(sName, new List<KeyValuePair<Element, string>>());
                            mapParamToVal.Add(sName, new List<string>());
                        }
                        // A family type shared by several instances is recorded once per parameter
                        // name, matched by UniqueId.
                        if (!mapParamToEle[sName].Exists(t => t.Key.UniqueId.Equals(eleSymbol.UniqueId)))
                        {
                            mapParamToEle[sName].Add(new KeyValuePair<Element, string>(eleSymbol, val));
                            mapParamToVal[sName].Add(val);
                        }
                    }
                }
            }
            IEnumerator<KeyValuePair<string, List<KeyValuePair<Element, string>>>> it = mapParamToEle.GetEnumerator();
            while (it.MoveNext())
            {
                string paramName = it.Current.Key;
                List<string> listVals = new List<string>();
                if (it.Current.Value.Count > 0)
                {
                    KeyValuePair<Element, string> kp = it.Current.Value[0];
                    // The first recorded owner, an instance or a family type, supplies the
                    // definition, storage type and read-only flag for the row.
                    Parameter p = Utils.ParameterMap_get_item(kp.Key.ParametersMap, paramName);
                    foreach (var item in it.Current.Value)
                    {
                        string sItem = item.Value;
                        if(sItem != null && !sItem.Equals(""))
                        {
                            if (!listVals.Contains(sItem))
                            {
                                listVals.Add(sItem);
                            }
                            if(listVals.Count > 1)
                            {
                                break;
                            }
                        }
                    }
                    string paraTypeName = "";
                    string val = "";
                    // Two distinct values give "*多种*", one gives that value, none gives an empty
                    // cell; for example walls with "A", "B", "A" show "*多种*".
                    if (listVals.Count > 1)
                    {
                        val = "*多种*";
                    }
                    else if(listVals.Count == 1)
                    {
                        val = listVals[0];
                    }
                    // Reference parameters get no row, and unlike the single-element view,
                    // parameters with no value in any element still get a row.
                    if (p.StorageType != StorageType.ElementId)
                    {
                        bool bNeccsoryParam = isNeccesoryParam(p.Definition.Name, attConfig, necessaryAtts);
                        if (p.StorageType == StorageType.Double || p.StorageType == StorageType.Integer)
                        {
                            if (!val.Equals("*多种*"))
                            {
                                val = TrimValueUnit(val);
                            }
                        }
                        if (p.Definition.ParameterType != ParameterType.Invalid)
                        {
                            paraTypeName = LabelUtils.GetLabelFor(p.Definition.ParameterType);
                        }
                        string[] info = new string[4] { p.Definition.Name, paraTypeName, val, 
                            AttributeDialog.GetUnitNameByParameterType(uiDocument.Document, p.Definition.ParameterType) };
                        int rowIndex = this.dataGridViewAtt1.Rows.Add(info);
                        this.dataGridViewAtt1.Rows[rowIndex].Tag = arrEle;
                        if (listVals.Count >= 1)
                        {
                            // The tooltip lists what was found: one value as is, two as "{A  ;
                            // B}"; the loop above stops at two values.
                            string s = "";
                            if (listVals.Count > 1) s += "{";
                            for(int i = 0;i < listVals.Count; ++i)
                            {
                                s += listVals[i];
                                if (i < listVals.Count - 1)
                                    s += "  ;  ";
                            }
                            if (listVals.Count > 1) s += "}";
                            this.dataGridViewAtt1.Rows[rowIndex].Cells[2].ToolTipText = s;
                        }
                        // Read-only rows block the text box in dataGridView_CellClick.
                        dataGridViewAtt1.Rows[rowIndex].ReadOnly = p.IsReadOnly;
                        if (bNeccsoryParam)
                        {
                            dataGridViewAtt1.Rows[rowIndex].DefaultCellStyle.BackColor = colorNeccesory;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Hides the combo box and forgets the active cell, so typing or picking cannot write into
        /// a grid that was refilled.
        /// </summary>
        private void ResetCombobox()
        {
            comboBoxInCell.Hide();
            currentDataGrid = null;
            nRowIndex = -1;
            nColIndex = -1;
        }
        /// <summary>
        /// Shows the picked missing parameter in the unfilled grid and the group's merged values in
        /// the filled grid.
        /// </summary>
        protected void OnListViewItemClick(object sender, EventArgs e)
        {
            ResetCombobox();
            ListView listView = sender as ListView;
            ListViewItem selectedItem = null;
            if(listView.SelectedItems.Count > 0)
            selectedItem = listView.SelectedItems[0];
            if (selectedItem == null)
            {
                return;
            }
            // SubItems[1] is the parameter name column.
            string paramName = selectedItem.SubItems[1].Text;
            if (selectedItem.Tag.GetType() == typeof(FamilyInstance))
            {
                FamilyInstance ins = selectedItem.Tag as FamilyInstance;
                Parameter p = ins.ParametersMap[paramName];
                SetDataGrid(ins, p);
                SetDataGrid1(ins);
            }
            else if(selectedItem.Tag.GetType() == typeof(FamilySymbol))
            {
                FamilySymbol symbol = selectedItem.Tag as FamilySymbol;
                Parameter p = symbol.ParametersMap[paramName];
                SetDataGrid(symbol, p);
                SetDataGrid1(symbol);
            }
            else if(selectedItem.Tag.GetType() == typeof(List<Element>))
            {
                List<Element> eles = selectedItem.Tag as List<Element>;
                // The parameter is taken from the first element; for type rows the list holds
                // family types, so it is read from a type.
                Parameter p = eles[0].ParametersMap[paramName];
                SetDataGrid(eles, p);
                SetDataGrid1(eles);
            }
        }
        /// <summary>
        /// Parses the text for the parameter's storage type and sets it; read-only parameters are
        /// left alone and ElementId parameters match no branch.
        /// </summary>
        private void SetParamterValue(Parameter p, string attVal)
        {
            if (p.IsReadOnly) return;
            if (p.StorageType == StorageType.None)
            {
                p.Set(attVal);
            }
            else if (p.StorageType == StorageType.Double)
            {
                double val = Convert.ToDouble(attVal);
                double valConvert = Utils.ConvertDoubleValue(this.uiDocument.Document, val, p.Definition.ParameterType);
                p.Set(valConvert);
            }
            else if (p.StorageType == StorageType.String)
            {
                p.Set(attVal);
            }
            else if (p.StorageType == StorageType.Integer)
            {
                int val = 0;
                if (p.Definition.ParameterType == ParameterType.YesNo)
                {
                    // "是" or "1" stores 1; "否", "0" and any other text store 0.
                    val = attVal.Equals("是") || attVal.Equals("1") ? 1 : 0;
                }
                else
                {
                    // Non-numeric text throws a FormatException from Convert.ToInt32.
                    val = Convert.ToInt32(attVal);
                }
                p.Set(val);
            }
        }
        /// <summary>
        /// Writes every filled cell of the unfilled grid in one transaction with a fresh GUID as
        /// its name, removes the rows it wrote, then refreshes the filled grid.
        /// </summary>
        private void buttonApply_Click(object sender, EventArgs e)
        {
            using Transaction t = new Transaction(uiDocument.Document, Guid.NewGuid().ToString());
            t.Start();
            // Walks backwards because written rows are removed; going forwards would skip the row
            // after each removal.
            for (int row = dataGridViewAtt.Rows.Count - 1; row >= 0; --row)
            {
                object tagObj = dataGridViewAtt.Rows[row].Tag;
                string attName = dataGridViewAtt.Rows[row].Cells[0].Value as string;
                string attVal = dataGridViewAtt.Rows[row].Cells[2].Value as string;
                if (string.IsNullOrEmpty(attVal))
                {
                    continue;
                }
                // A group row writes the same value to the parameter of that name on every element
                // in the list.
                if (tagObj.GetType() == typeof(List<Element>))
                {
                    foreach (var item in tagObj as List<Element>)
                    {
                        Parameter p = item.ParametersMap[attName];
                        SetParamterValue(p, attVal);
                    }
                }
                else
                {
                    Parameter p = (tagObj as Element).ParametersMap[attName];
                    SetParamterValue(p, attVal);
                }
                // Empty cells were skipped above, so each written row is removed here.
                if (!attVal.Equals(""))
                {
                    this.dataGridViewAtt.Rows.RemoveAt(row);
                }
            }
            // 更新成功
            t.Commit();
            // Only a single-element filled grid is rebuilt; a group's merged view keeps showing
            // what it showed before the write.
            if (this.objectBindtoDataGrid1 != null && this.objectBindtoDataGrid1.GetType() != typeof(List<Element>))
            {
                // 刷新
                Element ele = this.objectBindtoDataGrid1 as Element;
                SetDataGrid1(ele);
            }
            textBoxInCell.Hide();
        }

        /// <summary>
        /// Writes every row except mixed and empty ones (an empty cell has nothing to write),
        /// including unchanged values, so no row is removed and a forward loop is safe.
        /// </summary>
        private void buttonApply1_Click(object sender, EventArgs e)
        {
            using Transaction t = new Transaction(uiDocument.Document, Guid.NewGuid().ToString());
            t.Start();
            for (int row = 0; row < dataGridViewAtt1.Rows.Count; ++row)
            {
                Object tagObj = dataGridViewAtt1.Rows[row].Tag;
                string attName = dataGridViewAtt1.Rows[row].Cells[0].Value as string;
                string attVal = dataGridViewAtt1.Rows[row].Cells[2].Value as string;
                if (string.IsNullOrEmpty(attVal) || attVal == "*多种*")
                {
                    continue;
                }
                // Group rows set the value on each element in turn, so a family type shared by
                // several instances is written once per instance.
                if (tagObj.GetType() == typeof(List<Element>))
                {
                    foreach (var item in tagObj as List<Element>)
                    {
                        Parameter p = Utils.GetElementOrFamilySymbolParameter(item, attName);
                        SetParamterValue(p, attVal);
                    }
                }
                else
                {
                    Parameter p = Utils.GetElementOrFamilySymbolParameter(tagObj as Element, attName);
                    SetParamterValue(p, attVal);
                }
            }
            // 更新成功
            t.Commit();
            // The text box is hidden because the grid cell it covered may no longer hold what it
            // shows.
            textBoxInCell.Hide();
        }
        /// <summary>
        /// Places the Yes/No combo box over the cell and preselects the current value; "1" or "是"
        /// selects 是, "0" or "否" selects 否, and an empty cell selects nothing.
        /// </summary>
        private void SetComboboxItemInDataGrid(DataGridView dataGrid, int colIndex, int rowIndex)
        {
            // Cell rectangles are relative to the grid, while the combo box is a child of the
            // form, so the grid's Left and Top are added.
            System.Drawing.Rectangle rectangle = dataGrid.GetCellDisplayRectangle(colIndex, rowIndex, true);
            comboBoxInCell.Left = rectangle.Left + dataGrid.Left;
            comboBoxInCell.Top = dataGrid.Top + rectangle.Top;
            comboBoxInCell.Width = rectangle.Width;
            comboBoxInCell.Height = rectangle.Height + 3;
            // Filling and preselecting must not write back into the cell and hide the box.
            comboBoxInCell.TextChanged -= combobox_TextChanged;
            comboBoxInCell.Items.Clear();
            comboBoxInCell.Items.Add("是");
            comboBoxInCell.Items.Add("否");
            comboBoxInCell.Visible = true;
            string text = dataGrid.Rows[rowIndex].Cells[colIndex].Value.ToString();
            if (text.Equals("是") || text.Equals("1")) comboBoxInCell.SelectedIndex = 0;
            else if (text.Equals("否") || text.Equals("0")) comboBoxInCell.SelectedIndex = 1;
            else comboBoxInCell.SelectedIndex = -1;
            comboBoxInCell.TextChanged += combobox_TextChanged;
            // The list opens at once so one click shows the choices.
            comboBoxInCell.DroppedDown = true;
        }
        /// <summary>
        /// Places the text box over the cell, copies the cell text into it, and focuses it with all
        /// text selected so typing replaces the value.
        /// </summary>
        private void SetTextBoxItemInDataGrid(DataGridView dataGrid, int colIndex, int rowIndex)
        {
            System.Drawing.Rectangle rectangle = dataGrid.GetCellDisplayRectangle(colIndex, rowIndex, true);
            // The 1 pixel offsets let the text box cover the cell border.
            textBoxInCell.Left = rectangle.Left + dataGrid.Left - 1;
            textBoxInCell.Top = dataGrid.Top + rectangle.Top - 1;
            textBoxInCell.Width = rectangle.Width + 1;
            textBoxInCell.Height = rectangle.Height + 1;
            // Hidden while its text is set, because textBox_TextChanged writes into the cell only
            // when the box is visible.
            textBoxInCell.Visible = false;
            textBoxInCell.Text = dataGrid.Rows[rowIndex].Cells[colIndex].Value.ToString();
            // The cell turns white, which also replaces the red of a required row in that cell.
            dataGrid.Rows[rowIndex].Cells[colIndex].Style.BackColor = System.Drawing.Color.White;
            textBoxInCell.Visible = true;
            textBoxInCell.SelectAll();
            textBoxInCell.Focus();
        }
        /// <summary>
        /// Copies the chosen 是 or 否 into the active cell and hides the box; SetParamterValue turns
        /// them into 1 and 0.
        /// </summary>
        private void combobox_TextChanged(object sender, EventArgs e)
        {
            if (currentDataGrid == null) return;
            if (nRowIndex < 0 || nColIndex < 0) return;
            currentDataGrid.Rows[nRowIndex].Cells[nColIndex].Value = this.comboBoxInCell.Text;
            comboBoxInCell.Hide();
        }
        /// <summary>
        /// Keeps the leading number of a formatted value: "3000 mm" gives "3000", ".5 m" gives
        /// "0.5", "-2.5.1" gives "-2.5"; a first character that is not a digit, '-' or '.' is
        /// dropped.
        /// </summary>
        private string TrimValueUnit(string attVal)
        {
            string result = "";
            int len = attVal.Length;
            for (int i = 0; i < len; ++i)
            {
                char ch = attVal[i];
                if(i == 0)
                {
                    if (ch == '.')
                    {
                        result += "0.";
                    }else if((ch >= '0' && ch <= '9') || ch == '-')
                    {
                        result += ch.ToString();
                    }
                }else
                {
                    // Stops at the first character that is not a digit, or at a second decimal
                    // point.
                    if ((ch < '0' || ch > '9') && (ch != '.' || result.Contains ("."))) break;
                    result += ch.ToString();
                }
            }
            return result;
        }
        /// <summary>
        /// Filters keys typed into the cell text box by the storage type of the cell's parameter;
        /// string cells accept any key.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            SWF.TextBox tb = (SWF.TextBox)sender;
            int key = e.KeyChar;
            if (currentDataGrid == null) return;
            if (nColIndex < 0 || nRowIndex < 0) return;
            Parameter p = null;
            Object tagData = currentDataGrid.Rows[nRowIndex].Tag;
            string attName = currentDataGrid.Rows[nRowIndex].Cells[0].Value as string;

            if (tagData.GetType() == typeof(List<Element>))
            {
                // A group row uses its first element's parameter, as in dataGridView_CellClick.
                p = Utils.GetElementOrFamilySymbolParameter((tagData as List<Element>)[0], attName);
            }
            else
            {
                p = Utils.GetElementOrFamilySymbolParameter(tagData as Element, attName);
            }
            if (p == null) return;
            if (p.StorageType == StorageType.Integer)
            {
                // Integer cells accept digits and Backspace only.
                if ((key >= '0' && key <= '9') || key == '\b') e.Handled = false;
                else e.Handled = true;
            }
            else if (p.StorageType == StorageType.Double)
            {
                //  全角 . 避免输入法导致的不兼容
                if (key == '。') key = e.KeyChar = '.';
                // Double cells accept digits, Backspace and a decimal point.
                if ((key < '0' || key > '9') && key != '\b' && key != '.')
                {
                    e.Handled = true;
                }
                else
                {
                    e.Handled = false;
                }
                // A point is refused in an empty box and when one is already there, so "2.5"
                // accepts no second point and ".5" must be typed "0.5".
                if (key == '.')
                {
                    if (tb.Text.Length <= 0)
                    {
                        e.Handled = true;
                        return;
                    }
                    if (tb.Text.Contains('.')) e.Handled = true;
                    else e.Handled = false;
                }
            }
        }
        /// <summary>
        /// Turns the input method off for non-string parameters so numbers are typed directly, and
        /// leaves it on for string parameters.
        /// </summary>
        private void textBox_Focused(object sender, EventArgs e)
        {
            SWF.TextBox textBox = (SWF.TextBox)sender;
            if (currentDataGrid == null) return;
            if (nColIndex < 0 || nRowIndex < 0) return;
            Parameter p = null;
            Object tagData = currentDataGrid.Rows[nRowIndex].Tag;
            string attName = currentDataGrid.Rows[nRowIndex].Cells[0].Value as string;

            if (tagData.GetType() == typeof(List<Element>))
            {
                p = Utils.GetElementOrFamilySymbolParameter((tagData as List<Element>)[0], attName);
            }
            else
            {
                p = Utils.GetElementOrFamilySymbolParameter(tagData as Element, attName);
            }
            if (p == null) return;
            m_hImc = ImmGetContext(textBox.Handle);
            if (p.StorageType != StorageType.String)
            {
                // Associating a zero context detaches the input method from the text box; the call
                // returns the context that was there before.
                m_hImc = ImmAssociateContext(textBox.Handle, IntPtr.Zero);
            }
            else
            {
                m_hImc = ImmAssociateContext(textBox.Handle, m_hImc);
            }
            // Either branch returned the context got above: it is released, and m_hImc keeps its
            // handle for LostFocus.
            ImmReleaseContext(textBox.Handle, m_hImc);
        }
        /// <summary>
        /// Puts the saved input method context back, so it works again wherever the text box is
        /// used next.
        /// </summary>
        private void textBox_LostFocus(object sender, EventArgs e)
        {
            SWF.TextBox textBox = (SWF.TextBox)sender;
            m_hImc = ImmAssociateContext(textBox.Handle, m_hImc);
        }

        /// <summary>
        /// Copies every change into the active cell while the box is shown, so the Apply buttons
        /// read the typed text from the grid.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            if (!textBoxInCell.Visible) return;
            if (currentDataGrid == null) return;
            if (nRowIndex < 0 || nColIndex < 0) return;
            currentDataGrid.Rows[nRowIndex].Cells[nColIndex].Value = this.textBoxInCell.Text;
        }
        /// <summary>
        /// Opens the required-attribute settings modally; the check and the grid fills reload the
        /// settings each time, so changes take effect on the next one. Its button is hidden in the
        /// designer.
        /// </summary>
        private void OnButtonConfig(object sender, EventArgs e)
        {
            ConfigNeccesoryAttDialog dlg = new ConfigNeccesoryAttDialog(uiDocument);
            dlg.ShowDialog();
        }

        private System.ComponentModel.IContainer components = null;
        private SWF.TreeView treeView1;
        private SWF.Button buttonOK;
        private SWF.Button buttonCancel;
        private SWF.GroupBox groupBox1;
        private SWF.GroupBox groupBox2;
        private SWF.DataGridView dataGridViewAtt;
        private SWF.Button buttonCheckAtt;
        private SWF.ListView listViewAttMissing;
        private SWF.DataGridView dataGridViewAtt1;
        private SWF.GroupBox groupBox3;
        private SWF.GroupBox groupBox4;
        private SWF.Button buttonApply;
        private SWF.Button buttonApply1;
        private SWF.ComboBox comboBoxInCell;
        private SWF.DataGridViewTextBoxColumn ColumnAttName;
        private SWF.DataGridViewTextBoxColumn ColumnParamType;
        private SWF.DataGridViewTextBoxColumn ColumnAttValue;
        private SWF.DataGridViewTextBoxColumn ColumnUnit;
        private SWF.DataGridViewTextBoxColumn ColumnAttName1;
        private SWF.DataGridViewTextBoxColumn ColumnParamType1;
        private SWF.DataGridViewTextBoxColumn ColumnAttValue1;
        private SWF.DataGridViewTextBoxColumn ColumnUnit1;
        /// <summary>
        /// Created in the constructor, not in InitializeComponent.
        /// </summary>
        private TextBoxEx textBoxInCell;
        private SWF.Button buttonConfig;
        private SWF.CheckBox checkBoxOnlyNeccesory;
        private SWF.Label label1;
        private SWF.Label label2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the tree on the left, the missing list at top right, the unfilled grid in the
        /// middle and the filled grid at the bottom; the filter checkbox starts checked and, like
        /// the settings button, is hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new SWF.TreeView();
            this.buttonOK = new SWF.Button();
            this.buttonCancel = new SWF.Button();
            this.groupBox1 = new SWF.GroupBox();
            this.groupBox2 = new SWF.GroupBox();
            this.listViewAttMissing = new SWF.ListView();
            this.dataGridViewAtt = new SWF.DataGridView();
            this.ColumnAttName = new SWF.DataGridViewTextBoxColumn();
            this.ColumnParamType = new SWF.DataGridViewTextBoxColumn();
            this.ColumnAttValue = new SWF.DataGridViewTextBoxColumn();
            this.ColumnUnit = new SWF.DataGridViewTextBoxColumn();
            this.buttonCheckAtt = new SWF.Button();
            this.dataGridViewAtt1 = new SWF.DataGridView();
            this.ColumnAttName1 = new SWF.DataGridViewTextBoxColumn();
            this.ColumnParamType1 = new SWF.DataGridViewTextBoxColumn();
            this.ColumnAttValue1 = new SWF.DataGridViewTextBoxColumn();
            this.ColumnUnit1 = new SWF.DataGridViewTextBoxColumn();
            this.groupBox3 = new SWF.GroupBox();
            this.label1 = new SWF.Label();
            this.buttonApply = new SWF.Button();
            this.groupBox4 = new SWF.GroupBox();
            this.label2 = new SWF.Label();
            this.buttonApply1 = new SWF.Button();
            this.comboBoxInCell = new SWF.ComboBox();
            this.buttonConfig = new SWF.Button();
            this.checkBoxOnlyNeccesory = new SWF.CheckBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAtt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAtt1)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(12, 26);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(333, 798);
            this.treeView1.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(437, 868);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(623, 867);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(3, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(351, 819);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "构建列表";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listViewAttMissing);
            this.groupBox2.Location = new System.Drawing.Point(360, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(455, 345);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "属性缺失汇总";
            // 
            // listViewAttMissing
            // 
            this.listViewAttMissing.FullRowSelect = true;
            this.listViewAttMissing.GridLines = true;
            this.listViewAttMissing.HideSelection = false;
            this.listViewAttMissing.Location = new System.Drawing.Point(6, 18);
            this.listViewAttMissing.Name = "listViewAttMissing";
            this.listViewAttMissing.Size = new System.Drawing.Size(441, 319);
            this.listViewAttMissing.TabIndex = 0;
            this.listViewAttMissing.UseCompatibleStateImageBehavior = false;
            this.listViewAttMissing.View = SWF.View.Details;
            // 
            // dataGridViewAtt
            // 
            this.dataGridViewAtt.AllowUserToAddRows = false;
            this.dataGridViewAtt.AllowUserToDeleteRows = false;
            this.dataGridViewAtt.ColumnHeadersHeightSizeMode = SWF.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAtt.Columns.AddRange(new SWF.DataGridViewColumn[] {
            this.ColumnAttName,
            this.ColumnParamType,
            this.ColumnAttValue,
            this.ColumnUnit});
            this.dataGridViewAtt.Location = new System.Drawing.Point(366, 373);
            this.dataGridViewAtt.MultiSelect = false;
            this.dataGridViewAtt.Name = "dataGridViewAtt";
            this.dataGridViewAtt.RowTemplate.Height = 23;
            this.dataGridViewAtt.Size = new System.Drawing.Size(447, 196);
            this.dataGridViewAtt.TabIndex = 5;
            // 
            // ColumnAttName
            // 
            this.ColumnAttName.HeaderText = "属性名称";
            this.ColumnAttName.Name = "ColumnAttName";
            this.ColumnAttName.ReadOnly = true;
            // 
            // ColumnParamType
            // 
            this.ColumnParamType.HeaderText = "属性类型";
            this.ColumnParamType.Name = "ColumnParamType";
            this.ColumnParamType.ReadOnly = true;
            // 
            // ColumnAttValue
            // 
            this.ColumnAttValue.HeaderText = "属性值";
            this.ColumnAttValue.Name = "ColumnAttValue";
            // 
            // ColumnUnit
            // 
            this.ColumnUnit.HeaderText = "单位";
            this.ColumnUnit.Name = "ColumnUnit";
            this.ColumnUnit.ReadOnly = true;
            // 
            // buttonCheckAtt
            // 
            this.buttonCheckAtt.Location = new System.Drawing.Point(270, 836);
            this.buttonCheckAtt.Name = "buttonCheckAtt";
            this.buttonCheckAtt.Size = new System.Drawing.Size(75, 23);
            this.buttonCheckAtt.TabIndex = 6;
            this.buttonCheckAtt.Text = "属性检测";
            this.buttonCheckAtt.UseVisualStyleBackColor = true;
            this.buttonCheckAtt.Click += new System.EventHandler(this.buttonCheckAtt_Click);
            // 
            // dataGridViewAtt1
            // 
            this.dataGridViewAtt1.AllowUserToAddRows = false;
            this.dataGridViewAtt1.AllowUserToDeleteRows = false;
            this.dataGridViewAtt1.ColumnHeadersHeightSizeMode = SWF.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAtt1.Columns.AddRange(new SWF.DataGridViewColumn[] {
            this.ColumnAttName1,
            this.ColumnParamType1,
            this.ColumnAttValue1,
            this.ColumnUnit1});
            this.dataGridViewAtt1.Location = new System.Drawing.Point(366, 627);
            this.dataGridViewAtt1.Name = "dataGridViewAtt1";
            this.dataGridViewAtt1.RowTemplate.Height = 23;
            this.dataGridViewAtt1.Size = new System.Drawing.Size(447, 197);
            this.dataGridViewAtt1.TabIndex = 7;
            // 
            // ColumnAttName1
            // 
            this.ColumnAttName1.HeaderText = "属性名称";
            this.ColumnAttName1.Name = "ColumnAttName1";
            this.ColumnAttName1.ReadOnly = true;
            // 
            // ColumnParamType1
            // 
            this.ColumnParamType1.HeaderText = "属性类型";
            this.ColumnParamType1.Name = "ColumnParamType1";
            this.ColumnParamType1.ReadOnly = true;
            // 
            // ColumnAttValue1
            // 
            this.ColumnAttValue1.HeaderText = "属性值";
            this.ColumnAttValue1.Name = "ColumnAttValue1";
            // 
            // ColumnUnit1
            // 
            this.ColumnUnit1.HeaderText = "单位";
            this.ColumnUnit1.Name = "ColumnUnit1";
            this.ColumnUnit1.ReadOnly = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.buttonApply);
            this.groupBox3.Location = new System.Drawing.Point(360, 359);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(455, 245);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "未赋值的属性";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(7, 217);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(185, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "* 红色条目表示此属性为必要属性";
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(376, 216);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 0;
            this.buttonApply.Text = "应用";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.buttonApply1);
            this.groupBox4.Location = new System.Drawing.Point(360, 611);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(455, 248);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "已赋值属性";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(7, 221);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(185, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "* 红色条目表示此属性为必要属性";
            // 
            // buttonApply1
            // 
            this.buttonApply1.Location = new System.Drawing.Point(376, 218);
            this.buttonApply1.Name = "buttonApply1";
            this.buttonApply1.Size = new System.Drawing.Size(75, 23);
            this.buttonApply1.TabIndex = 0;
            this.buttonApply1.Text = "应用";
            this.buttonApply1.UseVisualStyleBackColor = true;
            this.buttonApply1.Click += new System.EventHandler(this.buttonApply1_Click);
            // 
            // comboBoxInCell
            // 
            this.comboBoxInCell.DropDownStyle = SWF.ComboBoxStyle.DropDownList;
            this.comboBoxInCell.FlatStyle = SWF.FlatStyle.System;
            this.comboBoxInCell.FormattingEnabled = true;
            this.comboBoxInCell.Location = new System.Drawing.Point(75, 838);
            this.comboBoxInCell.Name = "comboBoxInCell";
            this.comboBoxInCell.Size = new System.Drawing.Size(121, 20);
            this.comboBoxInCell.TabIndex = 10;
            // 
            // buttonConfig
            // 
            this.buttonConfig.Location = new System.Drawing.Point(13, 833);
            this.buttonConfig.Name = "buttonConfig";
            this.buttonConfig.Size = new System.Drawing.Size(87, 23);
            this.buttonConfig.TabIndex = 11;
            this.buttonConfig.Text = "必要属性配置";
            this.buttonConfig.UseVisualStyleBackColor = true;
            this.buttonConfig.Visible = false;
            // 
            // checkBoxOnlyNeccesory
            // 
            this.checkBoxOnlyNeccesory.AutoSize = true;
            this.checkBoxOnlyNeccesory.Checked = true;
            this.checkBoxOnlyNeccesory.CheckState = SWF.CheckState.Checked;
            this.checkBoxOnlyNeccesory.Location = new System.Drawing.Point(157, 839);
            this.checkBoxOnlyNeccesory.Name = "checkBoxOnlyNeccesory";
            this.checkBoxOnlyNeccesory.Size = new System.Drawing.Size(108, 16);
            this.checkBoxOnlyNeccesory.TabIndex = 12;
            this.checkBoxOnlyNeccesory.Text = "按必要属性过滤";
            this.checkBoxOnlyNeccesory.UseVisualStyleBackColor = true;
            this.checkBoxOnlyNeccesory.Visible = false;
            // 
            // CheckAttributeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = SWF.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(821, 892);
            this.Controls.Add(this.checkBoxOnlyNeccesory);
            this.Controls.Add(this.buttonConfig);
            this.Controls.Add(this.comboBoxInCell);
            this.Controls.Add(this.dataGridViewAtt1);
            this.Controls.Add(this.buttonCheckAtt);
            this.Controls.Add(this.dataGridViewAtt);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Name = "CheckAttributeDialog";
            this.Text = "模型属性自检";
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAtt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAtt1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
