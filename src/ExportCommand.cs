/*
 * Validates the active Revit model and exports it to an .xlbim file chosen by the user. Execute
 * runs a fixed chain of gates: global parameters must be set, element attributes must pass a
 * check, the active view must be 3D, hidden content must be confirmed, then 2D views and a save
 * path are picked. Any failed gate returns Cancelled or Failed before anything is exported. The
 * export runs inside a transaction group that is rolled back afterwards. HasHiddenElement builds
 * the numbered hidden-content report shown before export.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using CALDEZAModel;
using QuavoRia.UI;
using QuavoRia.UI.View;
using Newtonsoft.Json;
using View = Autodesk.Revit.DB.View;

namespace QuavoRia
{
    /// <summary>
    /// 导出命令
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ExportCommand : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData,
            ref string message, ElementSet elements)
        {
            commandData.Application.ActiveUIDocument.RefreshActiveView();
            UIDocument uidoc = commandData.Application.ActiveUIDocument;
            Document doc = uidoc.Document;
            View v = doc.ActiveView;

            // The type map is loaded here only when it is null or empty.
            if (Utils.typeMap == null || Utils.typeMap.Count == 0)//获取构件类型映射关系
                Utils.InitMap();

            GlobalParamModel parameter = BasicAttributeDialog.getGlobalParamtersFromDocument(doc);

            List<GlobalParamModel> list = new List<GlobalParamModel>();
            // getChildList fills the list by reference, so an empty list means no global parameter
            // has been entered.
            parameter.getChildList(ref list);
            if (list.Count == 0)
            {
                MessageBox.Show("全局属性未设置，请完善后再导出", "提示");
                Utils.InitMap();
                GlobalAttributeDialog globalAttributeDialog = new GlobalAttributeDialog(doc);
                globalAttributeDialog.ShowDialog();//弹出全局属性输入框
                // Returns Cancelled whatever the user enters in the dialog, so the command must be
                // run again after the parameters are filled in.
                return Result.Cancelled;
            }

            //检查模型属性缺失情况，并显示缺失列表
            CheckAttributeDialog dlg = new CheckAttributeDialog(uidoc);

            // The dialog is built first but shown only when CheckAttribute fails, so it can
            // display the missing attributes.
            if(!dlg.CheckAttribute())
            {
                MessageBox.Show("模型属性有缺失，请完善后再导出", "提示");
                dlg.ShowDialog();
                return Result.Failed;
            }

            Utils.InitMap();//重新获取构件类型映射关系
            // An unsaved document has an empty PathName, so its Title is used; a path ending in
            // Tower.rvt gives "Tower".
            string fileName = string.IsNullOrEmpty(doc.PathName) ? doc.Title : Path.GetFileNameWithoutExtension(doc.PathName);
            if (!(v is View3D))
            {
                TaskDialog.Show("Warning", "Please switch to 3D View");
                return Result.Failed;
            }
            else
            {
                string strOut="";
                // The confirmation appears only when something is hidden; any answer other than OK
                // cancels the command.
                if(HasHiddenElement(doc, v, ref strOut))
                {
                    if(MessageBox.Show("当前视图部分构件未显示，详细信息如下：\n"+strOut+"\n未显示的构件不能导出，请确认是否继续", "提示", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    {
                        return Result.Cancelled;
                    }
                }
            }

            Select2DViewDialog select2DViewDialog = new Select2DViewDialog(doc);
            if(select2DViewDialog.ShowDialog() != DialogResult.OK)
            {
                return Result.Failed;
            }
            List<ElementId> selectViewIds = select2DViewDialog.GetSelecteView();

            // Both flags are fixed to true, so instance and type data are always requested from
            // ExportModle.
            bool instanceChecked = true;
            bool typeChecked = true;

            SaveFileDialog saveFileDlg = new SaveFileDialog { Filter = "XLBIM File(*.xlbim)|", FilterIndex = 1, RestoreDirectory = true }; //创建保存文件对象                                                      
            saveFileDlg.FileName = fileName + ".xlbim";
            if (saveFileDlg.ShowDialog() != DialogResult.OK) //判断按否
            {
                return Result.Failed;
            }

            string exportPath = saveFileDlg.FileName; //获取保存路径

            ExportingDialog progressDialog = new ExportingDialog();
            // Shown non-modally so it stays up while ExportModle reports progress through
            // UpdateProgressValue.
            progressDialog.Show();
            try
            {
                using (TransactionGroup transactionGroup = new TransactionGroup(doc, "Create Temp Solid"))
                {
                    transactionGroup.Start();
                    Utils.ExportModle(doc, v, selectViewIds, exportPath, instanceChecked, typeChecked, progressDialog.UpdateProgressValue); 
                    
                    // Rolling back the group undoes every change committed by transactions inside
                    // the export, leaving the document as it was.
                    transactionGroup.RollBack();
                }
            }
            catch (Exception ex)
            {
                
                // The progress dialog is closed before rethrowing, so it does not stay open after
                // a failed export.
                progressDialog.Close();
                throw ex;
            }
            progressDialog.Close();
            MessageBox.Show("导出已完成", "提示");
            return Result.Succeeded;
        }

        //判断是否有构件不可见
        private bool HasHiddenElement(Document doc, View view, ref string strOut)
        {
            // cnt numbers each reason found; an active section box plus an active crop box gives
            // "1.剖面框\n2.裁剪视图\n".
            strOut = "";
            int cnt = 0;

            if(view is View3D && (view as View3D).IsSectionBoxActive)
            {
                strOut += ++cnt + ".剖面框\n";
            }
            if(view.CropBoxActive)
            {
                strOut += ++cnt + ".裁剪视图\n";
            }
            if(view.IsTemporaryHideIsolateActive())
            {
                strOut += ++cnt + ".临时隐藏/隔离\n";
            }
            List<Category> HiddenCat = new List<Category>();
            foreach(Category cat in doc.Settings.Categories)
            {
                // Only model categories are checked, so hidden annotation categories are not
                // reported.
                if(cat.CategoryType == CategoryType.Model && view.GetCategoryHidden(cat.Id))
                {
                    HiddenCat.Add(cat);
                }
            }
            if (HiddenCat.Count > 0)
            {
                strOut += ++cnt + ".以下图元类别被隐藏：";
                foreach (var item in HiddenCat)
                {
                    strOut += item.Name+"、";
                }
                strOut += "\n";
            }

            // Collects every non-type element in the whole document, then keeps those hidden in
            // this view; only their count is reported.
            IEnumerable<Element> fec = from element in new FilteredElementCollector(doc).WhereElementIsNotElementType()
                                       where element.IsHidden(view)
                                       select element;
            List<Element> hidden = new List<Element>();
            foreach (Element item in fec)
            {
                hidden.Add(item);
            }
            if(hidden.Count>0)
                strOut += ++cnt + ".有" + hidden.Count + "个图元被隐藏\n";
           // True when at least one reason was added to the report.
           return (cnt > 0);
        }
    }
}
