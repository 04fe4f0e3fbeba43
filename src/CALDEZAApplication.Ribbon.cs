/*
 * Builds the add-in's ribbon at startup: a CALDEZA tab, one panel, and one push button for each
 * row of a command table. Each button is bound to a class of this assembly by name.
 */
using System.Drawing;
using System.Reflection;

using Autodesk.Revit.UI;

namespace QuavoRia
{
    partial class CALDEZAApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            string tabName = "CALDEZA";
            application.CreateRibbonTab(tabName);
            RibbonPanel panel = application.CreateRibbonPanel(tabName, "模型工具");
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            // Each row holds a command class name and the button's caption. The class name also
            // serves as the button's internal name, so it has to be unique within the panel.
            string[,] commands =
            {
                { "ExportCommand", "模型导出" },
                { "CheckAttrCommand", "模型属性自检" },
                { "GlobalAttributeCommand", "全局参数设置" },
                { "ConfigAttCommand", "扩展属性配置" },
                { "AddParameter", "刷新图元基本属性" },
                { "DeleteParameter", "删除非共享参数" },
                { "ImportConfigCommand", "导入参数配置文件" },
                { "ExportConfigCommand", "导出参数配置文件" },
                { "TestCommand", "Create Project Extrusion" },
            };
            for (int i = 0; i < commands.GetLength(0); i++)
            {
                // The class is looked up as "QuavoRia." plus the first column, so every row must
                // match a class in that namespace in this assembly.
                PushButtonData data = new PushButtonData(commands[i, 0], commands[i, 1], assemblyPath, "QuavoRia." + commands[i, 0]);
                PushButton button = panel.AddItem(data) as PushButton;
                // 占位图标
                button.LargeImage = ToBitmapImage(new Bitmap(32, 32));
            }
            return Result.Succeeded;
        }
    }
}
