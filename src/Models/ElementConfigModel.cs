/*
 * Holds one category name with the parameter models configured for it. Every lookup, add, replace
 * and delete matches models by uuid, not by reference or name. Only the in-memory list changes
 * here; the owning page persists the change.
 */
using System;
using System.Collections.Generic;

namespace QuavoRia.Models
{
    class ElementConfigModel
    {
        public string categoryName;
        public List<ParamterModel> attList;
        public ElementConfigModel()
        {
            categoryName = "";
            attList = new List<ParamterModel>();
        }

        /// <summary>
        /// 增加一个参数模型
        /// 此处之需要增加字段到列表中，具体配置写文件和同步数据库有上级页面函数完成，确保界面操作的同精确性
        /// </summary>
        /// <param name="model">参数模型</param>
        public void AddAttribute(ParamterModel model)
        {
            // A model whose uuid is already in the list is ignored, so adding it twice leaves one
            // entry.
            if (attList.Find(att => { return model.uuid.Equals(att.uuid); }) == null)
            {
                attList.Add(model);
            }
        }

        /// <summary>
        /// 删除一个参数模型
        /// 此处之需要移除字段到列表中，具体配置写文件和同步数据库有上级页面函数完成，确保界面操作的同精确性
        /// </summary>
        /// <param name="model">参数模型</param>
        public void DeleteAttribute(ParamterModel model)
        {
            int nCount = attList.Count;
            for (int nIndex = 0; nIndex < nCount; nIndex++)
            {
                // Only the first entry with this uuid is removed; the method returns at once, so
                // the loop never runs past the shortened list.
                if (attList[nIndex].uuid == model.uuid)
                {
                    attList.RemoveAt(nIndex);
                    return;
                }
            }
        }

        public void DeleteAttribute(int nIndex)
        {
            int nCount = attList.Count;
            // An index at or beyond Count does nothing instead of throwing.
            if (nIndex >= nCount)
            {
                return;
            }
            attList.RemoveAt(nIndex);
        }

        /// <summary>
        /// 修改一个参数模型
        /// 此处之需要修改字段到列表中，具体配置写文件和同步数据库有上级页面函数完成，确保界面操作的同精确性
        /// </summary>
        /// <param name="model">参数模型</param>
        public void ModifyAttribute(ParamterModel model)
        {
            // The whole stored object is swapped for the given one; if no entry has this uuid, the
            // list is left as is.
            int nIndex = attList.FindIndex(att => { return model.uuid == att.uuid; });
            if (nIndex >= 0)
            {
                attList[nIndex] = model;
            }
        }
    }
}
