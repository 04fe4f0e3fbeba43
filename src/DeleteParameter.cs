/*
 * Revit command that walks the document's parameter bindings and, in a single transaction, unbinds
 * those not backed by shared parameters.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace QuavoRia
{
    /// <summary>
    ///    删除非共享参数的绑定
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    class DeleteParameter : IExternalCommand
    {
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Removes every binding whose parameter element is not a SharedParameterElement, which
            // leaves the shared-parameter bindings in place.
            Document doc = commandData.Application.ActiveUIDocument.Document;
            Transaction tDel = new Transaction(doc, "delete params");
            tDel.Start();
            BindingMap bindings = doc.ParameterBindings;
            DefinitionBindingMapIterator iterator = bindings.ForwardIterator();
            // Definitions are collected first and removed after the loop, so the map is not
            // changed while its iterator walks it.
            List<Definition> excludeDefinitions = new List<Definition>();
            while (iterator.MoveNext())
            {
                Definition definition = iterator.Key;
                if (definition != null)
                {
                    // Each document binding key is cast to InternalDefinition to reach the Id of
                    // its parameter element, which is then tested for being a
                    // SharedParameterElement.
                    if (!(doc.GetElement(((InternalDefinition)definition).Id) is SharedParameterElement)) {
                        excludeDefinitions.Add(definition);
                    }
                }
            }
            foreach (Definition definition in excludeDefinitions)
            {
                bindings.Remove(definition);
            }
            tDel.Commit();

            return Autodesk.Revit.UI.Result.Succeeded;
        }
    }
}
