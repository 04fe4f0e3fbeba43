// Stand-in for Revit's API (Autodesk.Revit.DB document, transactions, image export): just what the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// An open model: elements in memory with ids. Changes made while a transaction or group is open are logged,
    /// so RollBack can undo them.
    /// </summary>
    public class Document
    {
        internal readonly List<Element> Elements = new List<Element>();
        private readonly Dictionary<ElementId, Element> m_byId = new Dictionary<ElementId, Element>();
        private readonly List<Action> m_undo = new List<Action>();
        internal int m_open;
        private int m_nextId = 100000;
        private readonly Units m_units = new Units();

        internal Document(Autodesk.Revit.ApplicationServices.Application app, string path)
        {
            Application = app;
            PathName = path;
            ParameterBindings = new BindingMap(this);
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public string PathName { get; }
        public string Title => Path.GetFileNameWithoutExtension(PathName);
        public Settings Settings { get; } = new Settings();
        public BindingMap ParameterBindings { get; }
        public View ActiveView { get; internal set; }
        public Family OwnerFamily => null;
        public FamilyManager FamilyManager { get; internal set; }

        public Units GetUnits() => m_units;

        public Element GetElement(ElementId id)
        {
            Element e;
            return id != null && m_byId.TryGetValue(id, out e) ? e : null;
        }

        /// <summary>Gives the element an id (and unique id) unless it has one, and logs it for RollBack.</summary>
        internal void AddElement(Element e)
        {
            if (e.Id == ElementId.InvalidElementId) e.Id = new ElementId(m_nextId++);
            if (e.UniqueId == null) e.UniqueId = Guid.NewGuid() + "-" + e.Id.IntegerValue.ToString("x8");
            m_nextId = Math.Max(m_nextId, e.Id.IntegerValue + 1);
            e.Document = this;
            Elements.Add(e);
            m_byId[e.Id] = e;
            Record(() => { Elements.Remove(e); m_byId.Remove(e.Id); });
        }

        /// <summary>Deletes the element and what depends on it (inserts, sketch lines); returns all their ids.</summary>
        public ICollection<ElementId> Delete(ElementId elementId) => Delete(new List<ElementId> { elementId });

        /// <summary>
        /// Deletes even with no transaction open, unlike Revit, which throws when a document is
        /// modified outside a transaction.
        /// </summary>
        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            var gone = new List<ElementId>(elementIds.Where(id => m_byId.ContainsKey(id)));
            for (int i = 0; i < gone.Count; i++)
            {
                gone.AddRange(Elements.Where(e => e.m_ownerId == gone[i] && !gone.Contains(e.Id)).Select(e => e.Id));
            }
            var before = Elements.ToList();
            Elements.RemoveAll(e => gone.Contains(e.Id));
            gone.ForEach(id => m_byId.Remove(id));
            Record(() =>
            {
                Elements.Clear();
                Elements.AddRange(before);
                before.ForEach(e => m_byId[e.Id] = e);
            });
            return gone;
        }

        internal void Record(Action undo)
        {
            if (m_open > 0) m_undo.Add(undo);
        }

        internal int UndoMark => m_undo.Count;

        internal void Close(int mark, bool rollBack)
        {
            if (rollBack)
            {
                for (int i = m_undo.Count - 1; i >= mark; i--) m_undo[i]();
                m_undo.RemoveRange(mark, m_undo.Count - mark);
            }
            m_open--;
            if (m_open == 0) m_undo.Clear();
        }

        public void Save() => ModelFile.Write(this, PathName);

        /// <summary>A plan drawing of the model's outlines, PixelSize wide, written at FilePath.</summary>
        public void ExportImage(ImageExportOptions options)
        {
            var pts = Elements.SelectMany(e => e.m_profiles.SelectMany(p => p)).ToList();
            double minX = pts.Count > 0 ? pts.Min(p => p.X) : 0, maxX = pts.Count > 0 ? pts.Max(p => p.X) : 1;
            double minY = pts.Count > 0 ? pts.Min(p => p.Y) : 0, maxY = pts.Count > 0 ? pts.Max(p => p.Y) : 1;
            // ExportRange is ignored here, while Revit uses it to choose which views to export.
            int w = options.PixelSize;
            int h = Math.Max(1, (int)(w * Math.Max(maxY - minY, 1e-6) / Math.Max(maxX - minX, 1e-6)));
            h = Math.Min(h, w);
            double s = 0.9 * Math.Min(w / Math.Max(maxX - minX, 1e-6), h / Math.Max(maxY - minY, 1e-6));
            using (var bmp = new Bitmap(w, h))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(System.Drawing.Color.White);
                foreach (Element e in Elements)
                {
                    var m = GetElement(e.m_materialId) as Material;
                    var c = m != null ? System.Drawing.Color.FromArgb(m.Color.Red, m.Color.Green, m.Color.Blue) : System.Drawing.Color.Gray;
                    using (var pen = new Pen(c))
                    {
                        foreach (var prof in e.m_profiles.Where(p => p.Count > 1))
                        {
                            g.DrawPolygon(pen, prof.Select(p => new PointF((float)(w / 2 + (p.X - (minX + maxX) / 2) * s),
                                (float)(h / 2 - (p.Y - (minY + maxY) / 2) * s))).ToArray());
                        }
                    }
                }
                string ext = Path.GetExtension(options.FilePath).ToLowerInvariant();
                bmp.Save(options.FilePath, ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Png);
            }
        }
    }

    public class ImageExportOptions
    {
        public ExportRange ExportRange { get; set; }
        public string FilePath { get; set; }
        public int PixelSize { get; set; }
    }

    public class Transaction : IDisposable
    {
        private readonly Document m_doc;
        private int m_mark;
        private bool m_started;

        public Transaction(Document document)
        {
            m_doc = document;
        }

        public Transaction(Document document, string name) : this(document)
        {
        }

        /// <summary>
        /// Neither name is kept, and a second Start just nests on m_open, whereas Revit refuses to
        /// start a transaction while another one is open in the document.
        /// </summary>
        public void Start(string name = null)
        {
            m_mark = m_doc.UndoMark;
            m_doc.m_open++;
            m_started = true;
        }

        public void Commit() => End(false);

        public void RollBack() => End(true);

        /// <summary>
        /// Runs even when the transaction was never started, unlike Revit, whose Commit and
        /// RollBack throw in that case and return a TransactionStatus.
        /// </summary>
        private void End(bool rollBack)
        {
            m_doc.Close(m_mark, rollBack);
            m_started = false;
        }

        // Like Revit, an uncommitted transaction is rolled back when disposed.
        public void Dispose()
        {
            if (m_started) RollBack();
        }
    }

    // A group undoes, on RollBack, everything its transactions did.
    public class TransactionGroup : Transaction
    {
        /// <summary>
        /// Revit's TransactionGroup is not a Transaction and adds Assimilate; here it only inherits
        /// Start, Commit and RollBack.
        /// </summary>
        public TransactionGroup(Document document, string name) : base(document)
        {
        }
    }

    // A family document's types and parameters (a project document has none), read from the model file.
    public class FamilyManager
    {
        public FamilyTypeSet Types { get; } = new FamilyTypeSet();
        public FamilyParameterSet Parameters { get; } = new FamilyParameterSet();
    }

    public class FamilyType
    {
        public string Name { get; internal set; } = "";
        internal readonly Dictionary<string, string> m_values = new Dictionary<string, string>();
        public string AsString(FamilyParameter familyParameter) => m_values.TryGetValue(familyParameter.Definition.Name, out var v) ? v : null;
        /// <summary>
        /// Gives the stored string unformatted, unlike Revit, which formats the value with the
        /// document's units.
        /// </summary>
        public string AsValueString(FamilyParameter familyParameter) => AsString(familyParameter);
    }

    public class FamilyParameter
    {
        public Definition Definition { get; internal set; }
        public bool IsInstance { get; internal set; }
        public StorageType StorageType { get; internal set; }
    }

    public class FamilyTypeSet : IEnumerable
    {
        internal readonly List<FamilyType> m_types = new List<FamilyType>();
        public IEnumerator GetEnumerator() => m_types.GetEnumerator();
    }

    public class FamilyParameterSet : IEnumerable
    {
        internal readonly List<FamilyParameter> m_parameters = new List<FamilyParameter>();
        public IEnumerator GetEnumerator() => m_parameters.GetEnumerator();
    }
}
