/*
 * Edits a list of extra attribute definitions for each Revit category (name, type, group,
 * required, instance, default value) and writes the whole set back through AttConfigManager after
 * every change. The constructor loads the saved list into elementConfigList. It fills one list box
 * with every category from Utils.categoryMap and a second with only the configured ones. Selecting
 * a category in either box looks up its model by display name, and SetListViewCtrl redraws the
 * attribute rows from that model. The add, modify and delete handlers change the model in place,
 * redraw it, then save. They treat row positions as indexes into the model's attList, so rows and
 * attList must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using QuavoRia;
using Newtonsoft.Json;
using System.IO.Compression;
using QuavoRia.Models;

namespace QuavoRia
{
    /// <summary>
    /// Both category list boxes sit directly on the form, not inside the tab pages, so the tab
    /// control only decides which list, and whether the search box, is visible.
    /// </summary>
    public class ConfigAttDialog : Form
    {
        private Label  label2;
        /// <summary>
        /// Holds the context menu strip, which is not in Controls, so Dispose releases it through
        /// this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Every category name from Utils.categoryMap, narrowed by the search text.
        /// </summary>
        private ListBox listBoxCategory;
        private ListView listViewAtts;
        private Button buttonAddAtt;
        private Button buttonDeleteAtt;
        private Button buttonModifyAtt;
        private Button buttonClose;
        private TextBox textBoxSearch;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// Configured categories, kept in the same order as elementConfigList so that a selected
        /// index here is also an index there; DeleteCategory removes by that shared index.
        /// </summary>
        private ListBox listBoxCategory2;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;

        /// <summary>
        /// In-memory copy of the configuration; each edit changes it and then the entire list is
        /// saved.
        /// </summary>
        private List<ElementConfigModel> elementConfigList;
        AttConfigManager attConfigMgr;
        /// <summary>
        /// Passed to every AttributeDialog and used to look up unit names, so it is set before
        /// anything that can fill the attribute rows.
        /// </summary>
        Autodesk.Revit.DB.Document document;

        public ConfigAttDialog(Autodesk.Revit.DB.Document doc)
        {
            {
                document = doc;
                // 初始控件
                InitializeComponent();
                // Handlers are attached before any item is added, so selecting the first category
                // further down already runs listBox_SelChanged.
                listBoxCategory.MeasureItem += new MeasureItemEventHandler(listBox_MeasureItem);
                listBoxCategory.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
                listBoxCategory.SelectedIndexChanged += new EventHandler(listBox_SelChanged);

                listBoxCategory2.MeasureItem += new MeasureItemEventHandler(listBox_MeasureItem);
                listBoxCategory2.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
                listBoxCategory2.SelectedIndexChanged += new EventHandler(listBox_SelChanged);
                // Right-click and the Delete key are wired only on the configured list, whose
                // entries DeleteCategory removes.
                listBoxCategory2.MouseUp += new MouseEventHandler(listbox_MouseUp);
                listBoxCategory2.KeyUp += new KeyEventHandler(listBox_KeyUp);

                // The form opens on the first tab, whose list is listBoxCategory.
                listBoxCategory2.Hide();
                
                listViewAtts.DrawColumnHeader += new DrawListViewColumnHeaderEventHandler(listView_DrawColumnHeader);
                listViewAtts.Click += new EventHandler(listView_Click);
                listViewAtts.DoubleClick += new EventHandler(listView_DoubleClick);
                buttonAddAtt.Click += new EventHandler(this.buttonAddAtt_Click);
                buttonDeleteAtt.Click += new EventHandler(this.buttonDeleteAtt_Click);
                buttonModifyAtt.Click += new EventHandler(this.buttonModifyAtt_Click);
                buttonClose.Click += new EventHandler(this.onButtonClose);
                // ModifiedChanged fires when the Modified flag flips; OnTextChanged clears the
                // flag at its end so the next edit raises the event again.
                textBoxSearch.ModifiedChanged += new EventHandler(this.OnTextChanged);

                // Fills the category and display maps read below and by SetListViewCtrl, so it
                // must run before the list boxes and rows are filled.
                Utils.InitMap();
                // The seven columns match, in order, the text and six sub-items SetListViewCtrl
                // adds for each attribute.
                listViewAtts.Columns.Add("属性名称", 150);
                listViewAtts.Columns.Add("属性类型", 60);
                listViewAtts.Columns.Add("属性分组", 60);
                listViewAtts.Columns.Add("是否必需", 60);
                listViewAtts.Columns.Add("是否实例", 60);
                listViewAtts.Columns.Add("默认值", 70);
                listViewAtts.Columns.Add("单位", 100);

                // These stay disabled only until the first category is selected below, which
                // raises listBox_SelChanged and enables them.
                buttonAddAtt.Enabled = false;
                buttonDeleteAtt.Enabled = false;
                buttonModifyAtt.Enabled = false;
                this.tabPage1.Text = "所有类别";
                this.tabPage2.Text = "已配类别";
                tabControl1.SelectedIndex = 0;
                tabControl1.SelectedIndexChanged += new EventHandler(this.tab_SelChanged);
                // 读配置文件
                attConfigMgr = new AttConfigManager(doc);
                // Loaded before the category loop because selecting the first item makes the
                // selection handler search this list; a null result becomes an empty list so
                // lookups and adds always have a list to work on.
                elementConfigList = attConfigMgr.LoadConfig();
                if (elementConfigList == null)
                {
                    elementConfigList = new List<ElementConfigModel>();
                }

                // 显示所有类型
                Dictionary<BuiltInCategory, String>.Enumerator enu = Utils.categoryMap.GetEnumerator();

                // Only the first category is selected and remembered; i counts items just to spot
                // it.
                string strDefaultItemName = "";
                int i = 0;
                while (enu.MoveNext())
                {
                    listBoxCategory.Items.Add(enu.Current.Value);
                    if (i == 0)
                    {
                        strDefaultItemName = enu.Current.Value;
                        listBoxCategory.SelectedIndex = 0;
                    }
                    i++;
                }

                // UpdateListView
                ElementConfigModel model = elementConfigList.Find(t => strDefaultItemName.Equals(t.categoryName));

                if (model != null)
                {
                    SetListViewCtrl(model);
                }
            }

            // Filled in elementConfigList order, which is the order DeleteCategory relies on.
            foreach (ElementConfigModel model in elementConfigList)
            {
                listBoxCategory2.Items.Add(model.categoryName);
            }
            
            CenterToScreen();
        }

        /// <summary>
        /// Paints each header cell with a fixed light blue before drawing its default text.
        /// </summary>
        void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            SolidBrush b = new SolidBrush(System.Drawing.Color.FromArgb(204, 213, 240));
            e.Graphics.FillRectangle(b, e.Bounds);
            
            e.DrawText();
        }

        /// <summary>
        /// Shared by both category list boxes, with sender telling which one changed. A selection
        /// of -1, as while a list is being cleared, is ignored.
        /// </summary>
        private void listBox_SelChanged(Object sender, EventArgs e)
        {
            ListBox lb = (ListBox)sender;
            
            int index = lb.SelectedIndex;

            if (index < 0)
            {
                return;
            }
            
            buttonAddAtt.Enabled = true;

            // 读取配置列表
            string categoryName =(String)lb.Items[index];
            // Categories are matched by display name; a category with no saved model gives null,
            // which clears the rows.
            ElementConfigModel model = elementConfigList.Find(t => categoryName.Equals(t.categoryName));
            SetListViewCtrl(model);

            buttonDeleteAtt.Enabled = true;
            buttonModifyAtt.Enabled = true;
        }

        /// <summary>
        /// Each list box keeps its own selection while hidden, so switching tabs redraws the rows
        /// from whichever selection the newly shown list holds.
        /// </summary>
        void tab_SelChanged(Object sender, EventArgs e)
        {
            TabControl tabCtrl = (TabControl)sender;
            if (tabCtrl.SelectedIndex == 0)
            {
                label2.Show();
                textBoxSearch.Show();
                listBoxCategory.Show();
                listBoxCategory2.Hide();
                if (listBoxCategory.SelectedIndex < 0)
                {
                    SetListViewCtrl(null);
                    return;
                }
                string categoryName = (String)listBoxCategory.Items[listBoxCategory.SelectedIndex];
                ElementConfigModel model = elementConfigList.Find(t => categoryName.Equals(t.categoryName));
                SetListViewCtrl(model);
            }
            else if (tabCtrl.SelectedIndex == 1)
            {
                label2.Hide();
                textBoxSearch.Hide();
                listBoxCategory.Hide();
                listBoxCategory2.Show();
                // With no configured category selected, modify and delete are turned off and the
                // rows are cleared.
                if (listBoxCategory2.Items.Count == 0 || listBoxCategory2.SelectedIndex < 0)
                {
                    buttonModifyAtt.Enabled = false;
                    buttonDeleteAtt.Enabled = false;
                    SetListViewCtrl(null);
                }
                else
                {
                    if (listBoxCategory2.SelectedIndex >= 0)
                    {
                        string categoryName = (String)listBoxCategory2.Items[listBoxCategory2.SelectedIndex];
                        ElementConfigModel model = elementConfigList.Find(t => categoryName.Equals(t.categoryName));
                        SetListViewCtrl(model);
                    }
                    else
                    {
                        SetListViewCtrl(null);
                    }
                }
            }
        }

        // 根据配置文件的绑定关系更新listview控件
        private void SetListViewCtrl(ElementConfigModel model)
        {
            // A null model means the category has no saved attributes: rows are cleared and only
            // adding is allowed, since adding creates the model.
            if (model == null)
            {
                listViewAtts.Items.Clear();
                buttonAddAtt.Enabled = true;
                buttonModifyAtt.Enabled = false;
                buttonDeleteAtt.Enabled = false;
                return;
            }

            // Rows are rebuilt from scratch in attList order, so row i always shows attList[i];
            // the delete and modify handlers index attList by row.
            listViewAtts.Items.Clear();
    
            List<ParamterModel> attList = model.attList;

            {
                for (int i = 0; i < attList.Count; i++)
                {
                    ParamterModel param = attList[i];
                    var item = listViewAtts.Items.Insert(i, param.attName);
                    // Type and group codes become display text through the Utils maps.
                    item.SubItems.Add(Utils.typeShowMap[param.type]);
                    item.SubItems.Add(Utils.typeGroupShowMap[param.groupType]);
                    item.SubItems.Add(param.bNecessary ? "是" : "否");
                    item.SubItems.Add(param.bInstance ? "是" : "否");
                    if (param.defaultValue != null)
                    {
                        // An int or bool default (added, or loaded from the config, or edited)
                        // converts to 1 or 0, and a string default is parsed as an integer. Zero or
                        // text that does not parse shows 否, and 1, true or "1" shows 是.
                        if (param.type == ParameterType.YesNo)
                        {
                            int p = param.defaultValue is string ? 0 : Convert.ToInt32(param.defaultValue);
                            if (param.defaultValue is string)
                            {
                                Int32.TryParse((string)param.defaultValue, out p);
                            }
                            item.SubItems.Add(p == 0 ? "否" : "是");
                        }
                        else
                        {
                            item.SubItems.Add(Convert.ToString(param.defaultValue));
                        }
                        
                    }
                    else
                    {
                        // An empty default cell keeps the unit under its own column.
                        item.SubItems.Add("");
                    }
                    // The unit column is derived from the parameter type through the Revit
                    // document, not stored in the model.
                    string unit = AttributeDialog.GetUnitNameByParameterType(document, param.type);
                    item.SubItems.Add(unit);
                }    
             
            }
        }

        /// <summary>
        /// Adds to the category selected in whichever list the active tab shows; a category with no
        /// model yet gets one, which also makes it appear in the configured list.
        /// </summary>
        private void buttonAddAtt_Click(Object sender, EventArgs e)
        {
            ListBox lb = listBoxCategory;
            if (tabControl1.SelectedIndex == 1)
            {
                lb = listBoxCategory2;
            }
            AttributeDialog dlg = new AttributeDialog(document);
            dlg.ShowDialog();
            // Only the dialog's results are read after this.
            dlg.Dispose();
            if (dlg.DialogResult == DialogResult.OK)
            {
                // The selection is read only after the dialog closes; with none, nothing is added.
                int index = lb.SelectedIndex;
                if (index < 0)
                {
                    return;
                }
                String categoryName = (String)lb.Items[index];
                ElementConfigModel model = elementConfigList.Find(t=>categoryName.Equals(t.categoryName));
                if (model == null)
                {
                    model = new ElementConfigModel();
                    model.categoryName = categoryName;
                    elementConfigList.Add(model);

                    // The configured list is rebuilt from elementConfigList so the new category
                    // appears at the end, and the previous selection is restored by matching its
                    // name.
                    int curWndIndex = listBoxCategory2.SelectedIndex;
                    String strCurName = "";
                    if (curWndIndex >= 0)
                    {
                        strCurName = (string)listBoxCategory2.Items[curWndIndex];
                    }
                    int j = 0;
                    listBoxCategory2.Items.Clear();
                    foreach (ElementConfigModel eleModel in elementConfigList)
                    {
                        listBoxCategory2.Items.Add(eleModel.categoryName);
                        if (strCurName.Length > 0 && eleModel.categoryName.Equals(strCurName))
                        {
                            listBoxCategory2.SelectedIndex = j;
                        }
                        j++;
                    }
                }
                // Names are compared with string Equals, so case matters: "Width" and "width"
                // count as different attributes.
                ParamterModel param = model.attList.Find(item=>dlg.attName.Equals(item.attName));
                if (param != null)
                {
                    MessageBox.Show("此属性已存在，请不要重复添加", "提示", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                param = new ParamterModel();
                param.attName = dlg.attName;
                param.bInstance = dlg.bInstanceType;
                param.bNecessary = dlg.bNecessary;
                param.type = dlg.attType;
                param.groupType = dlg.attGroupType;
                // Integer and yes/no types store an int, double types a double, and all others the
                // dialog's text. Example: empty text for an integer type stores 0, "12" stores 12,
                // and "2.5" for a double type stores 2.5.
                if ((AttributeDialog.arrIntType.Contains(param.type)) ||
                    (AttributeDialog.arrBoolType.Contains(param.type)))
                {
                    if (dlg.attDefaultValue.Equals(""))
                    {
                        param.defaultValue = 0;
                    }
                    else
                    {
                        param.defaultValue = Convert.ToInt32(dlg.attDefaultValue);
                    }
                }
                else if (AttributeDialog.arrDoubleType.Contains(param.type))
                {
                    if(dlg.attDefaultValue.Equals(""))
                    {
                        param.defaultValue = 0.0;
                    }
                    else
                    {
                        param.defaultValue = Convert.ToDouble(dlg.attDefaultValue);
                    }
                }
                else
                {
                    param.defaultValue = dlg.attDefaultValue;
                }
              
                // The change is saved at once, so closing the form has nothing left to save.
                model.AddAttribute(param);
                //update
                SetListViewCtrl(model);
                SaveConfig();
                
            }
        }

        private void buttonDeleteAtt_Click(Object sender, EventArgs e)
        {
            ListBox lb = listBoxCategory;
            if (tabControl1.SelectedIndex == 1)
            {
                lb = listBoxCategory2;
            }
            int index = lb.SelectedIndex;

            if (index < 0)
            {
                return;
            }
            String categoryName = (String)lb.Items[index];
            ElementConfigModel model = elementConfigList.Find(t => categoryName.Equals(t.categoryName));
        
            // 读取属性参数
            var selectedIndices = listViewAtts.SelectedIndices;
            // Walks the selected rows from last to first so that removing one does not shift the
            // rows still to be removed: with rows 1 and 3 selected, 3 goes first and 1 still
            // points at the same attribute.
            for (int i = selectedIndices.Count - 1; i >=0; i--)
            {
                model.DeleteAttribute(selectedIndices[i]);
            }

            SetListViewCtrl(model);
            SaveConfig();
        }

        private void buttonModifyAtt_Click(Object sender, EventArgs e)
        {
            ListBox lb = listBoxCategory;
            if (tabControl1.SelectedIndex == 1)
            {
                lb = listBoxCategory2;
            }
            int index = lb.SelectedIndex;

            if (index < 0)
            {
                return;
            }
            String categoryName = (String)lb.Items[index];
            ElementConfigModel model = elementConfigList.Find(t => categoryName.Equals(t.categoryName));
            var selectedIndices = listViewAtts.SelectedIndices;
            if (selectedIndices == null || selectedIndices.Count <= 0)
            {
                return;
            }
            // MultiSelect is off, so the first selected row is the only one, and its position
            // indexes attList directly.
            int selectIndex = selectedIndices[0];

            // param is the object held in attList, so the assignments below edit the stored
            // attribute without re-adding it.
            ParamterModel param = model.attList[selectIndex];
            AttributeDialog dlg = new AttributeDialog(document, param.attName, param.type,
                param.groupType, param.bNecessary, param.bInstance, param.defaultValue);
            // The result is taken from ShowDialog before Dispose; the dialog's values are still
            // read afterward.
            DialogResult res = dlg.ShowDialog();
            dlg.Dispose();
            if (res == DialogResult.OK)
            {
                // As when adding, a name another attribute of the category has is rejected before
                // anything is changed or saved.
                if (model.attList.Exists(item => item != param && dlg.attName.Equals(item.attName)))
                {
                    MessageBox.Show("此属性已存在，请不要重复添加", "提示", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                param.attName = dlg.attName;
                param.type = dlg.attType;
                param.bNecessary = dlg.bNecessary;
                param.bInstance = dlg.bInstanceType;
                param.groupType = dlg.attGroupType;

                // The default is converted again for the possibly changed type. Example: an
                // attribute switched from text to integer with an empty default stores 0. Unlike
                // adding, a yes/no type stores a bool here: "1" gives true and anything else
                // false.
                if (AttributeDialog.arrIntType.Contains(param.type))
                {
                    param.defaultValue = dlg.attDefaultValue.Equals("") ? 0 : Convert.ToInt32(dlg.attDefaultValue);
                }
                else if (AttributeDialog.arrDoubleType.Contains(param.type))
                {
                    param.defaultValue = dlg.attDefaultValue.Equals("") ? 0.0 : Convert.ToDouble(dlg.attDefaultValue);
                }
                else if (AttributeDialog.arrBoolType.Contains(param.type))
                {
                    param.defaultValue = dlg.attDefaultValue.Equals("1") ? true : false;
                }
                else
                {
                    param.defaultValue = dlg.attDefaultValue;
                }
               
                SetListViewCtrl(model);
                SaveConfig();
            }
        }

        /// <summary>
        /// A double-click selects the row first, so enabling the buttons and running the modify
        /// handler edits that row.
        /// </summary>
        private void listView_DoubleClick(object sender, EventArgs e)
        {
            buttonDeleteAtt.Enabled = true;
            buttonModifyAtt.Enabled = true;
            buttonModifyAtt_Click(sender, e);
        }
        /// <summary>
        /// Any click on the rows enables delete and modify.
        /// </summary>
        private void listView_Click(object sender, EventArgs e)
        {
            buttonDeleteAtt.Enabled = true;
            buttonModifyAtt.Enabled = true;
        }

        private void listBox_Click(object sender, EventArgs e)
        {
           
        }

        private void onButtonClose(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Background comes first, using e.BackColor, which carries the selection highlight; then
        /// the text is drawn. The index is -1 when there is no item to draw, so only the background
        /// is painted.
        /// </summary>
        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(e.BackColor))
                e.Graphics.FillRectangle(brush, e.Bounds);
            if (e.Index >= 0)
            {
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center; //使文字垂直居中
                using (SolidBrush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font, brush, e.Bounds, sf);
                sf.Dispose();
            }
        }

        // 改变listBox高度
        private void listBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // With OwnerDrawVariable each item is measured here; 6 pixels are added to the
            // starting height, so 16 becomes 22 in the all-categories list, giving the vertically
            // centered text room above and below.
            e.ItemHeight += 6;
        }

        /// <summary>
        /// Rebuilds the all-categories list: empty text shows every category, otherwise only names
        /// containing the text, compared case-sensitively. i counts added items from -1, so it
        /// stays -1 when nothing matches and the rows are left empty.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            listBoxCategory.Items.Clear();
            string itemText = textBoxSearch.Text;
            int i = -1;
            string defaultName = "";
            if (itemText.Length == 0)
            {
                // 显示所有类型
                Dictionary<BuiltInCategory, String>.Enumerator enu = Utils.categoryMap.GetEnumerator();

                while (enu.MoveNext())
                {
                    i++;
                    listBoxCategory.Items.Add(enu.Current.Value);
                    if (i == 0)
                    {
                        // Selecting the first item raises listBox_SelChanged, which already loads
                        // its rows; they are cleared and loaded again below.
                        listBoxCategory.SelectedIndex = 0;
                        defaultName = enu.Current.Value;
                    }
                }
            }
            else
            {
                var query = from t in Utils.categoryMap
                            where t.Value.Contains(itemText)
                            select t;
                foreach (var item in query)
                {
                    i++;
                    listBoxCategory.Items.Add(item.Value);
                    if (i == 0)
                    {
                        listBoxCategory.SelectedIndex = 0;
                        defaultName = item.Value;
                    }
                }
            }
            
            listViewAtts.Items.Clear();
            
            if (i != -1)
            {
                // UpdateListView
                ElementConfigModel model = elementConfigList.Find(t => t.categoryName.Equals(defaultName));

                SetListViewCtrl(model);
            }

            // Clearing the flag lets the next edit set it again and raise ModifiedChanged.
            textBoxSearch.Modified = false;
        }

        /// <summary>
        /// Writes the whole list, not just the changed category.
        /// </summary>
        private void SaveConfig()
        {
            attConfigMgr.SaveConfig(elementConfigList);
        }

        /// <summary>
        /// A right-click on an item shows the menu and selects that item. ContextMenuStrip.Show
        /// does not wait for a choice, so the selection is in place before the delete command runs.
        /// A click below the last item gives -1 and no menu.
        /// </summary>
        private void listbox_MouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = listBoxCategory2.IndexFromPoint(e.Location);
                if (index < 0)
                {
                    return;
                }
                Point p = listBoxCategory2.PointToScreen(e.Location);
                contextMenuStrip1.Show(p);
                listBoxCategory2.SelectedIndex = index;
            }
        }

        private void DeleteCategory()
        {
            // The same index removes the model from elementConfigList and, after the rebuild, the
            // entry from the list box.
            int index = listBoxCategory2.SelectedIndex;
            elementConfigList.RemoveAt(index);

            int count = elementConfigList.Count;
            listBoxCategory2.Items.Clear();
            for (int i = 0; i < count; i++)
            {
                listBoxCategory2.Items.Add(elementConfigList[i].categoryName);
            }
            // The selection stays at the same position or moves to the new last item: with three
            // categories and the third deleted, count is 2 and index becomes 1. Deleting the only
            // category leaves index -1, so the rows are cleared. Setting SelectedIndex raises
            // listBox_SelChanged, which redraws the rows.
            if (index >= count)
            {
                index = count - 1;
            }
            if (index >= 0)
            {
                listBoxCategory2.SelectedIndex = index;
            }
            else
            {
                SetListViewCtrl(null);
            }

            // Saved at once, like attribute edits.
            attConfigMgr.SaveConfig(elementConfigList);
        }

        private void toolStripMenuItem1_Click(Object sender, EventArgs e)
        {
            // Asks for confirmation before the category and all its attributes are removed.
            if (MessageBox.Show("确定要删除此类别吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DeleteCategory();
            }
        }

        private void listBox_KeyUp(Object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                // The Delete key does nothing when no configured category is selected.
                if (listBoxCategory2.SelectedIndex < 0)
                {
                    return;
                }
                if (MessageBox.Show("确定要删除此类别吗?", "提示", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DeleteCategory();
                }
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the context menu strip, so disposing it releases the menu too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listBoxCategory = new System.Windows.Forms.ListBox();
            this.listViewAtts = new System.Windows.Forms.ListView();
            this.buttonAddAtt = new System.Windows.Forms.Button();
            this.buttonDeleteAtt = new System.Windows.Forms.Button();
            this.buttonModifyAtt = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.listBoxCategory2 = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBoxCategory
            // 
            this.listBoxCategory.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxCategory.FormattingEnabled = true;
            this.listBoxCategory.IntegralHeight = false;
            this.listBoxCategory.ItemHeight = 16;
            this.listBoxCategory.Location = new System.Drawing.Point(9, 83);
            this.listBoxCategory.Name = "listBoxCategory";
            this.listBoxCategory.Size = new System.Drawing.Size(234, 335);
            this.listBoxCategory.TabIndex = 1;
            // 
            // listViewAtts
            // 
            this.listViewAtts.FullRowSelect = true;
            this.listViewAtts.HideSelection = false;
            this.listViewAtts.Location = new System.Drawing.Point(267, 34);
            this.listViewAtts.MultiSelect = false;
            this.listViewAtts.Name = "listViewAtts";
            this.listViewAtts.Size = new System.Drawing.Size(574, 309);
            this.listViewAtts.TabIndex = 2;
            this.listViewAtts.UseCompatibleStateImageBehavior = false;
            this.listViewAtts.View = System.Windows.Forms.View.Details;
            // 
            // buttonAddAtt
            // 
            this.buttonAddAtt.Location = new System.Drawing.Point(267, 349);
            this.buttonAddAtt.Name = "buttonAddAtt";
            this.buttonAddAtt.Size = new System.Drawing.Size(78, 23);
            this.buttonAddAtt.TabIndex = 3;
            this.buttonAddAtt.Text = "添加属性";
            this.buttonAddAtt.UseVisualStyleBackColor = true;
            // 
            // buttonDeleteAtt
            // 
            this.buttonDeleteAtt.Location = new System.Drawing.Point(534, 349);
            this.buttonDeleteAtt.Name = "buttonDeleteAtt";
            this.buttonDeleteAtt.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteAtt.TabIndex = 4;
            this.buttonDeleteAtt.Text = "删除属性";
            this.buttonDeleteAtt.UseVisualStyleBackColor = true;
            // 
            // buttonModifyAtt
            // 
            this.buttonModifyAtt.Location = new System.Drawing.Point(766, 349);
            this.buttonModifyAtt.Name = "buttonModifyAtt";
            this.buttonModifyAtt.Size = new System.Drawing.Size(75, 23);
            this.buttonModifyAtt.TabIndex = 5;
            this.buttonModifyAtt.Text = "编辑属性";
            this.buttonModifyAtt.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(405, 395);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(50, 56);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(193, 21);
            this.textBoxSearch.TabIndex = 8;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "查找：";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.tabControl1);
            this.groupBox1.Location = new System.Drawing.Point(5, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 413);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "类别列表";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(4, 17);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(238, 384);
            this.tabControl1.TabIndex = 10;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(230, 358);
            this.tabPage1.TabIndex = 11;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(230, 358);
            this.tabPage2.TabIndex = 12;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // listBoxCategory2
            // 
            this.listBoxCategory2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxCategory2.FormattingEnabled = true;
            this.listBoxCategory2.Location = new System.Drawing.Point(9, 51);
            this.listBoxCategory2.Name = "listBoxCategory2";
            this.listBoxCategory2.Size = new System.Drawing.Size(238, 360);
            this.listBoxCategory2.TabIndex = 14;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 48);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem1.Text = "删除类别";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(257, 13);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(590, 376);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "属性列表";
            // 
            // ConfigAttDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 452);
            this.Controls.Add(this.listBoxCategory2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonModifyAtt);
            this.Controls.Add(this.buttonDeleteAtt);
            this.Controls.Add(this.buttonAddAtt);
            this.Controls.Add(this.listViewAtts);
            this.Controls.Add(this.listBoxCategory);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "ConfigAttDialog";
            this.Text = "扩展属性配置";
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
