/*
 * Builds a window where the user picks, for each of ten fixed Revit categories, which parameter
 * names count as necessary. The constructor scans the open document for every parameter name each
 * category's instances carry and loads the saved choices through ParameterManager. After that, all
 * three list boxes share one selection handler: choosing a category refills the candidate list
 * (all names minus those already chosen) and the chosen list. The add and remove buttons move a
 * name between those lists and edit mapSelectedParams directly. Only OK writes that dictionary
 * back; Cancel closes without saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace QuavoRia
{
    //必要属性配置界面
    public partial class ConfigNeccesoryAttDialog : Form
    {
        //可显示类别
        private List<BuiltInCategory> listCates;

        /// <summary>
        /// Source of the document that is scanned for category names, instances and their
        /// parameters.
        /// </summary>
        private UIDocument uiDocument;

        /// <summary>
        /// Category display name to every non-ElementId parameter name found on that category's
        /// elements, in the order first met; filled once in the constructor and never changed.
        /// </summary>
        private Dictionary<String, List<String>> mapAllParams;

        /// <summary>
        /// Category display name to the names the user has marked necessary; loaded from
        /// ParameterManager and changed in place by the add and remove buttons.
        /// </summary>
        private Dictionary<String, List<String>> mapSelectedParams;

        public ConfigNeccesoryAttDialog(UIDocument uidoc)
        {
            uiDocument = uidoc;

            InitializeComponent();

            // All three boxes are owner drawn with variable height, so each needs both the measure
            // and draw handlers or its items are not painted.
            listBoxCategory.MeasureItem += new MeasureItemEventHandler(listBox_MeasureItem);  //设置项高于字体,否则显示不全
            listBoxCategory.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
            listBoxCategory.SelectedIndexChanged += new System.EventHandler(listBox_SelChanged); //事件在选定项更改时发生（只有用户设置的改变）
            listBoxAttList.MeasureItem += new MeasureItemEventHandler(listBox_MeasureItem);  //设置项高于字体,否则显示不全
            listBoxAttList.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
            listBoxAttList.SelectedIndexChanged += new System.EventHandler(listBox_SelChanged); //事件在选定项更改时发生（只有用户设置的改变）
            listBoxNeccesoryAtt.MeasureItem += new MeasureItemEventHandler(listBox_MeasureItem);  //设置项高于字体,否则显示不全
            listBoxNeccesoryAtt.DrawItem += new DrawItemEventHandler(listBox_DrawItem);
            listBoxNeccesoryAtt.SelectedIndexChanged += new System.EventHandler(listBox_SelChanged); //事件在选定项更改时发生（只有用户设置的改变）

            listCates = new List<BuiltInCategory>();
            listCates.Add(BuiltInCategory.OST_Walls);
            listCates.Add(BuiltInCategory.OST_Floors);
            listCates.Add(BuiltInCategory.OST_Doors);
            listCates.Add(BuiltInCategory.OST_Windows);
            listCates.Add(BuiltInCategory.OST_Stairs);
            listCates.Add(BuiltInCategory.OST_StairsRailing);
            listCates.Add(BuiltInCategory.OST_Levels);
            listCates.Add(BuiltInCategory.OST_Ramps);
            listCates.Add(BuiltInCategory.OST_StructuralColumns);
            listCates.Add(BuiltInCategory.OST_SpecialityEquipment);

            // CategoryNameMap lets the same categories be enumerated here and looked up by display
            // name below.
            Categories cates = uiDocument.Document.Settings.Categories;
            CategoryNameMap map = cates;
            var itor = map.GetEnumerator();

            // The static name table is filled only on first use and reused by later dialogs, so it
            // reflects the document open at that time.
            if(Utils.categoryMap == null)
            {
                Utils.categoryMap = new Dictionary<BuiltInCategory, String>();
                while (itor.MoveNext())
                {
                    Category c = itor.Current as Category;
                    // The category id's integer value is cast back to BuiltInCategory so the fixed
                    // list above can be turned into display names.
                    Utils.categoryMap.Add((BuiltInCategory)c.Id.IntegerValue, c.Name);
                }
            }

            //列出可选类别
            mapAllParams = new Dictionary<string, List<string>>();
            foreach (BuiltInCategory bc in listCates)
            {
                // Display names, not enum values, are the keys of both parameter dictionaries and
                // the items shown in the category box.
                String name = Utils.categoryMap[bc];
                listBoxCategory.Items.Add(name);

                Category cate = map[name];

                List<String> listAtt = new List<String>();

                // Only instances are collected; type elements are skipped here, and type
                // parameters are reached through family instances below.
                List<Element> listInst = new FilteredElementCollector(uiDocument.Document).OfCategory(bc).WhereElementIsNotElementType().ToElements().ToList();
                int sizeInst = listInst.Count;
                List<ElementId> typeIds = new List<ElementId>();

                for (int i=0;i<sizeInst;i++)
                {
                    Element elem = listInst[i];
                    ElementId typeId = elem.GetTypeId();
                    // Only the first instance of each type is scanned, on the basis that instances
                    // sharing a type mostly share parameter names; a category with no instances
                    // gets an empty list.
                    if (!typeIds.Contains(typeId))
                    {
                        typeIds.Add(typeId);
                        var itorAtt = elem.ParametersMap.GetEnumerator();
                        while (itorAtt.MoveNext())
                        {
                            Parameter p = itorAtt.Current as Parameter;
                            // Parameters stored as element references are left out of the
                            // candidate names.
                            if (p.StorageType == StorageType.ElementId) continue;

                            String attName = p.Definition.Name;
                            if (!listAtt.Contains(attName))
                            {
                                listAtt.Add(attName);
                            }
                        }

                        // For an element whose runtime type is exactly FamilyInstance, the
                        // parameters of its Symbol (family type) are merged in too, skipping names
                        // already listed.
                        if (elem.GetType() == typeof(FamilyInstance))
                        {
                            FamilyInstance finst = elem as FamilyInstance;
                            var itorParam = finst.Symbol.ParametersMap.GetEnumerator();
                            while (itorParam.MoveNext())
                            {
                                Parameter tp = itorParam.Current as Parameter;
                                if (tp.StorageType == StorageType.ElementId) continue;

                                String Typename = tp.Definition.Name;
                                if (!listAtt.Contains(Typename))
                                {
                                    listAtt.Add(Typename);
                                }
                            }
                        }
                    }
                }

                mapAllParams.Add(name, listAtt);
            }

            //读取已经保存的列表
            ParameterManager paramMnr = new ParameterManager();
            // Must be loaded before the first category is selected, since the selection handler
            // reads it.
            mapSelectedParams = paramMnr.LoadConfig();
            
            //默认选中第一个类别
            listBoxCategory.SelectedIndex = 0;

            //dlg在屏幕中心位置
            this.CenterToScreen();
        }

        //确定并退出
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //保存选项
            ParameterManager paramMnr = new ParameterManager();
            // Saves the selections of every category, not only the one shown.
            paramMnr.SaveConfig(mapSelectedParams);
            
            Close();
        }

        //取消退出
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region 界面事件响应
        //列出可选属性
        protected void SetAttList()
        {
            // Candidate list = mapAllParams entries for the current category that are not already
            // chosen, kept in mapAllParams order; e.g. all {A,B,C} with chosen {B} shows A, C.
            listBoxAttList.Items.Clear();

            var selectedAtts = mapAllParams[listBoxCategory.SelectedItem as String];
            List<String> checkedAtts = null;
            mapSelectedParams.TryGetValue(listBoxCategory.SelectedItem as String, out checkedAtts);

            if (selectedAtts == null) return;
            foreach(String att in selectedAtts)
            {
                if(checkedAtts == null || !checkedAtts.Contains(att))
                {
                    listBoxAttList.Items.Add(att);
                }
            }

            if (listBoxAttList.Items.Count > 0)
            {
                // Selecting the first item fires the shared handler, which enables the add button.
                listBoxAttList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shows the chosen names of the current category in their stored order, which is the order
        /// they were added.
        /// </summary>
        protected void SetNeccesoryAttList()
        {
            List<String> listAtt = null;
            mapSelectedParams.TryGetValue(listBoxCategory.SelectedItem as String, out listAtt);
            listBoxNeccesoryAtt.Items.Clear();
            if(listAtt == null) return;
            foreach(String att in listAtt)
            {
                listBoxNeccesoryAtt.Items.Add(att);
            }

            if (listBoxNeccesoryAtt.Items.Count > 0)
            {
                listBoxNeccesoryAtt.SelectedIndex = 0;
            }
        }

        //添加选项
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            Int32 index = listBoxAttList.SelectedIndex;
            if (index == -1) return;

            // Index repair after removal, e.g. 3 items with index 2 selected: count becomes 2,
            // index equals count, so item 1 is selected; with index 0 the next item slides into 0
            // and stays selected.
            Int32 count = listBoxAttList.Items.Count;  //选择之前的计数
            String name = listBoxAttList.SelectedItem as String;

            count--;  //选择之后的计数
            listBoxAttList.Items.RemoveAt(index);

            // adjust index
            if (count > 0)
            {
                if (index == count) --index;
                listBoxAttList.SelectedIndex = index;
            }

            List<String> listAtt = null;
            mapSelectedParams.TryGetValue(listBoxCategory.SelectedItem as String, out listAtt);
            // The first name chosen for a category creates its entry in the dictionary.
            if (listAtt == null)
            {
                listAtt = new List<string>();
                listAtt.Add(name);
                mapSelectedParams.Add(listBoxCategory.SelectedItem as String, listAtt);
            }
            else
            {
                listAtt.Add(name);
            }

            // The new name is appended without selecting it, so the remove button keeps its
            // previous state.
            listBoxNeccesoryAtt.Items.Add(name);
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            Int32 index = listBoxNeccesoryAtt.SelectedIndex;
            if (index == -1) return;

            List<String> listAtt = null;
            // The name is removed from the stored list as well as from the box, so OK saves the
            // removal.
            mapSelectedParams.TryGetValue(listBoxCategory.SelectedItem as String, out listAtt);

            Int32 count = listBoxNeccesoryAtt.Items.Count;  //选择之前的计数
            String name = listBoxNeccesoryAtt.SelectedItem as String;

            count--;  //选择之后的计数
            listBoxNeccesoryAtt.Items.RemoveAt(index);

            if (listAtt != null)
            {
                listAtt.Remove(name);
            }

            // adjust index
            if (count > 0)
            {
                if (index == count) --index;
                listBoxNeccesoryAtt.SelectedIndex = index;
            }

            // Rebuilding the candidate list puts the removed name back in its mapAllParams
            // position instead of at the end, and resets the candidate selection to the first
            // item.
            SetAttList();
        }

        //LsitBox绘制
        private void listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The background is painted first so that selection highlight shows even when no item
            // index is given.
            using (SolidBrush brush = new SolidBrush(e.BackColor))
                e.Graphics.FillRectangle(brush, e.Bounds);
            // Index is -1 when an empty box is painted; only the background is drawn then.
            if (e.Index >= 0)
            {
                StringFormat strFmt = new StringFormat();
                strFmt.LineAlignment = StringAlignment.Center;
                using (SolidBrush brush = new SolidBrush(e.ForeColor))
                    e.Graphics.DrawString(((ListBox)sender).Items[e.Index].ToString(), e.Font, brush, e.Bounds, strFmt);
                strFmt.Dispose();
            }
        }

        //改变ListBox项的高度
        private void listBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            // Adds 6 pixels to the default height measured from the font.
            e.ItemHeight += 6;
        }

        //处理ListBox控件的事件
        private void listBox_SelChanged(object sender, EventArgs e)
        {
            // One handler for all three boxes, told apart by sender; a category change refills
            // both lists and then sets both buttons from their new selections.
            if (sender == listBoxCategory)
            {
                SetAttList();
                SetNeccesoryAttList();

                buttonAdd.Enabled = (listBoxAttList.SelectedIndex >= 0);
                buttonRemove.Enabled = (listBoxNeccesoryAtt.SelectedIndex >= 0); //向左箭头按钮
            }
            else if (sender == listBoxAttList)
            {
                buttonAdd.Enabled = (listBoxAttList.SelectedIndex >= 0); //向右箭头按钮
            }
            else if(sender == listBoxNeccesoryAtt)
            {
                buttonRemove.Enabled = (listBoxNeccesoryAtt.SelectedIndex >= 0); //向左箭头按钮
            }
        }
    }
    #endregion
}
