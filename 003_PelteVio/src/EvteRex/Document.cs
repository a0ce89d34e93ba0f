/*
 * Holds a labelled set of elements that reports additions, removals and property edits as changing
 * and changed events, saves and loads itself as JSON, and keeps an undo history. The constructor
 * hooks the document's own property-changing notice and its own changing event to two recorders.
 * While AutoSaveState is true, these recorders push each change onto stackDocumentStates, together
 * with the value read before the change. Add and Remove go through OnAdd and OnRemove, which raise
 * both events and attach or detach the element's property handlers, so element edits reach the
 * same recorder. FallbackDocumentState pops the newest entry and writes its old value back by
 * reflection.
 */
using RaltaRel.Common;
using EvteRex.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EvteRex
{
    [Serializable]
    public class Document : BindableBase, IDocument
    {
        /// <summary>
        /// Switches the recording of undo entries on or off. It is false by default, so nothing is
        /// pushed until a caller sets it. The three ignore attributes keep it out of binary, JSON
        /// and XML output.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public bool AutoSaveState = false;
        /// <summary>
        /// Undo history in which each entry pairs a change description with the value held before
        /// the change, or null for additions and removals. It is last in, first out, so a fallback
        /// undoes the newest change first.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        private Stack<EvteRex.Common.Tuple<DocumentChangingEventArgs, object>> stackDocumentStates = new Stack<EvteRex.Common.Tuple<DocumentChangingEventArgs, object>>();

        /// <summary>
        /// Because the subscriptions happen here, every instance records its own property changes
        /// and changing events, including instances that JSON builds through this parameterless
        /// constructor.
        /// </summary>
        public Document()
        {
            base.PropertyChanging += Document_PropertyChanging;
            OnDocumentChangingEvent += Document_OnDocumentChangingEvent;
        }

        public string Label { get => GetValue<string>(); set => SetValue(value); }
        public string FilePath { get => GetValue<string>(); set => SetValue(value); }

        // events
        [field: NonSerialized]
        public event EventHandler<DocumentChangingEventArgs> OnDocumentChangingEvent;
        /// <summary>
        /// The field target marks each event's hidden delegate field, so attached handlers are not
        /// written by binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DocumentChangedEventArgs> OnDocumentChangedEvent;
        [field: NonSerialized]
        public event EventHandler OnFallbackDocumentStateEvent;
        [field: NonSerialized]
        public event EventHandler OnSaveStateEvent;

        // events functions
        public virtual void OnDocumentChanging(DocumentChangingEventArgs args)
        {
            OnDocumentChangingEvent?.Invoke(this, args);
        }
        /// <summary>
        /// Forwards an element's property-changing notice as an ElementPropertyChanging document
        /// event. Document is left null, and a sender that is not an Element gives a null Element.
        /// </summary>
        void Element_PropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            DocumentChangingEventArgs args = new DocumentChangingEventArgs()
            {
                ChangingType = DocumentChangingType.ElementPropertyChanging,
                Element = sender as Element,
                PropertyName = e.PropertyName
            };
            this.OnDocumentChanging(args);
        }
        public virtual void OnDocumentChanged(DocumentChangedEventArgs args)
        {
            OnDocumentChangedEvent?.Invoke(this, args);
        }
        void Element_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DocumentChangedEventArgs args = new DocumentChangedEventArgs()
            {
                ChangedType = DocumentChangedType.ElementPropertyChanged,
                Element = sender as Element,
                PropertyName = e.PropertyName
            };
            this.OnDocumentChanged(args);
        }
        /// <summary>
        /// Raises the adding event, then the added event, and only then attaches the element's
        /// handlers, so later edits to the element arrive as element property changes. With
        /// recording on, the adding event pushes an entry whose old value is null.
        /// </summary>
        public virtual void OnAdd(Element element)
        {
            DocumentChangingEventArgs args = new DocumentChangingEventArgs()
            {
                ChangingType = DocumentChangingType.DocumentElementAdding,
                Document = this,
                Element = element
            };
            this.OnDocumentChanging(args);

            DocumentChangedEventArgs cargs = new DocumentChangedEventArgs()
            {
                ChangedType = DocumentChangedType.DocumentElementAdded,
                Document = this,
                Element = element
            };
            this.OnDocumentChanged(cargs);

            element.PropertyChanging += Element_PropertyChanging;
            element.PropertyChanged += Element_PropertyChanged;
        }
        /// <summary>
        /// Mirrors OnAdd. Both argument objects are built first, the removing and removed events
        /// are raised in that order, and then the handlers are detached, so later edits to the
        /// element no longer reach this document.
        /// </summary>
        public virtual void OnRemove(Element element)
        {
            DocumentChangingEventArgs args = new DocumentChangingEventArgs()
            {
                ChangingType = DocumentChangingType.DocumentElementRemoveing,
                Document = this,
                Element = element
            };
            DocumentChangedEventArgs cargs = new DocumentChangedEventArgs()
            {
                ChangedType = DocumentChangedType.DocumentElementRemoved,
                Document = this,
                Element = element
            };
            this.OnDocumentChanging(args);
            this.OnDocumentChanged(cargs);            

            element.PropertyChanging -= Element_PropertyChanging;
            element.PropertyChanged -= Element_PropertyChanged;
        }

        /// <summary>
        /// Add and Remove store nothing at this level; they only raise the events and wire or
        /// unwire the handlers.
        /// </summary>
        public virtual void Add(Element element)
        {
            this.OnAdd(element);
        }
        public virtual void Remove(Element element)
        {
            this.OnRemove(element);
        }
        /// <summary>
        /// The base version returns null. The generic overload and the JSON loaders iterate its
        /// result, so a document type used with them must override it to return an array.
        /// </summary>
        public virtual Element[] GetAllElements()
        {
            return null;
        }
        /// <summary>
        /// Keeps the elements whose runtime type is T, in the order GetAllElements gives them; if
        /// none match, the result is an empty array.
        /// </summary>
        public T[] GetAllElements<T>() where T : IElement
        {
            List<T> list = new List<T>();
            foreach (Element element in GetAllElements())
            {
                if (element is T)
                {
                    // The cast goes through IElement because T is only known to implement that
                    // interface, and the is-check above guarantees that it succeeds.
                    T value = (T)(IElement)element;
                    list.Add(value);
                }
            }
            return list.ToArray();
        }
        
        /// <summary>
        /// Hook that runs after JSON deserialization. It is empty here, so only an override does
        /// any work.
        /// </summary>
        public virtual void ReInit_Json()
        {
            
        }

        /// <summary>
        /// Creates or overwrites the file with the indented JSON of this document. Reference loops
        /// are skipped instead of throwing, and members marked JsonIgnore, such as the undo stack,
        /// are left out. The parameter hides the FilePath property, which this method does not
        /// update.
        /// </summary>
        public void SaveToJsonFile(string FilePath)
        {
            FileStream fs = new FileStream(FilePath, FileMode.Create);

            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            string content = JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, settings);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(content);
            // The writer is flushed before closing so its buffered text reaches the file stream.
            sw.Flush();
            fs.Flush();
            sw.Close();
            fs.Close();
        }
        /// <summary>
        /// Uses the same settings as SaveToJsonFile but returns the text instead of writing it.
        /// </summary>
        public string SaveToJsonString()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings();
            settings.MissingMemberHandling = MissingMemberHandling.Ignore;
            settings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;

            string json = JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, settings);
            return json;
        }

        /// <summary>
        /// Deserializes into a plain Document, so ReInit_Json here is the empty base version.
        /// FilePath is then set to the source path; AutoSaveState is false on the new object, so
        /// that assignment records no undo entry.
        /// </summary>
        public static Document LoadFromJsonFile(string FilePath)
        {
            string jsoncontent = File.ReadAllText(FilePath);
            Document doc = JsonConvert.DeserializeObject<Document>(jsoncontent);
            doc.ReInit_Json();
            doc.FilePath = FilePath;
            return doc;
        }
        /// <summary>
        /// Only SampleHouseDocument is supported; any other T returns null. The deserialized copy
        /// serves only as a source: its Label and elements move into a fresh SampleHouseDocument
        /// through Add, so each element raises the add events and gets the new document's handlers.
        /// The copy's other properties are not carried over, and the returned document's FilePath
        /// is not assigned.
        /// </summary>
        public static T LoadFromJsonString<T>(string json) where T : Document
        {
            if (typeof(T) == typeof(SampleHouseDocument))
            {
                T doc = JsonConvert.DeserializeObject<T>(json);
                doc.ReInit_Json();
                doc.FilePath = string.Empty;
                
                SampleHouseDocument temp = new SampleHouseDocument();
                temp.Label = doc.Label;
                foreach(var item in doc.GetAllElements())
                {
                    temp.Add(item);
                }
                // The as-cast cannot fail, because T is SampleHouseDocument on this branch.
                return (temp as T);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Works like LoadFromJsonString, except that the file is read before the type check and
        /// the rebuilt document gets FilePath set to the source path.
        /// </summary>
        public static T LoadFromJsonFile<T>(string FilePath) where T : Document
        {
            string jsoncontent = File.ReadAllText(FilePath);
            
            if (typeof(T) == typeof(SampleHouseDocument))
            {
                T doc = JsonConvert.DeserializeObject<T>(jsoncontent);
                doc.ReInit_Json();

                SampleHouseDocument temp = new SampleHouseDocument();
                temp.Label = doc.Label;
                foreach (var item in doc.GetAllElements())
                {
                    temp.Add(item);
                }
                temp.FilePath = FilePath;
                return (temp as T);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// XML counterpart of ReInit_Json; it is empty here.
        /// </summary>
        public virtual void ReInit_Xml()
        {
            
        }

        // AutoSave && Fallback
        private void Document_PropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {            
            // Records the document's own property edits. The sender is this document, and
            // reflection reads the value before the change applies, giving the value to restore.
            // Example: Label is A and is set to B with recording on, so the entry holds
            // DocumentPropertyChanging, Label and A.
            if (!AutoSaveState) return;

            DocumentChangingEventArgs documentchang = new DocumentChangingEventArgs()
            {
                ChangingType = DocumentChangingType.DocumentPropertyChanging,
                Document = this,
                PropertyName = e.PropertyName
            };
            object oldvalue = sender.GetType().GetProperty(documentchang.PropertyName).GetValue(sender, null);
            stackDocumentStates.Push(new EvteRex.Common.Tuple<DocumentChangingEventArgs, object>(documentchang, oldvalue));
        }
        private void Document_OnDocumentChangingEvent(object sender, DocumentChangingEventArgs e)
        {
            // Records changes raised through OnDocumentChanging, including element edits forwarded
            // by Element_PropertyChanging. For property entries it stores the current value of the
            // named property on the document or element; entries of any other kind are pushed with
            // a null old value.
            if (!AutoSaveState) return;

            object obj;
            object oldvalue = null;
            string propertyname = e.PropertyName;
            switch (e.ChangingType)
            {
                case DocumentChangingType.DocumentPropertyChanging:
                    obj = e.Document;                    
                    oldvalue = obj.GetType().GetProperty(propertyname).GetValue(obj, null);
                    break;
                case DocumentChangingType.DocumentElementAdding:
                    break;
                case DocumentChangingType.DocumentElementRemoveing:
                    break;
                case DocumentChangingType.ElementPropertyChanging:
                    obj = e.Element;
                    oldvalue = obj.GetType().GetProperty(propertyname).GetValue(obj, null);
                    break;
                default:
                    break;
            }

            stackDocumentStates.Push(new EvteRex.Common.Tuple<DocumentChangingEventArgs, object>(e, oldvalue));
        }
        public void ClearDocumentState()
        {
            // Empties the undo history, so fallbacks return false until new changes are recorded.
            stackDocumentStates.Clear();
        }
        public bool FallbackDocumentState()
        {
            // Undoes the newest change and returns false only when the history is empty. Recording
            // is off while the old value is written back, so that write is not pushed as a new
            // entry; afterwards AutoSaveState is true whatever it was before. In the Label
            // example, the pop sets Label back to A and the count drops by one.
            if (stackDocumentStates.Count <= 0) return false;

            EvteRex.Common.Tuple <DocumentChangingEventArgs, object> temp = stackDocumentStates.Pop();
            DocumentChangingEventArgs chang = temp.Item1;
            object value = temp.Item2;

            AutoSaveState = false;
            var result = FallbackDocumentStateProcess(chang, value);
            AutoSaveState = true;

            return result;
        }
        /// <summary>
        /// Writes the old value back by reflection for document and element property entries.
        /// Adding and removing entries change nothing, yet every kind returns true; an override
        /// changes how each popped entry is applied.
        /// </summary>
        protected virtual bool FallbackDocumentStateProcess(DocumentChangingEventArgs chang, object oldvalue)
        {
            object obj;
            var value = oldvalue;
            switch (chang.ChangingType)
            {
                case DocumentChangingType.DocumentPropertyChanging:
                    obj = chang.Document;
                    var properinfo = obj.GetType().GetProperty(chang.PropertyName);
                    properinfo.SetValue(obj, value, null);
                    break;
                case DocumentChangingType.DocumentElementAdding:
                    break;
                case DocumentChangingType.DocumentElementRemoveing:
                    break;
                case DocumentChangingType.ElementPropertyChanging:
                    obj = chang.Element;
                    properinfo = obj.GetType().GetProperty(chang.PropertyName);
                    properinfo.SetValue(obj, value, null);
                    break;
                default:
                    break;
            }

            return true;
        }
        public int GetPropertStateCount()
        {
            // Counts every pending entry, including add and remove entries, not only property
            // changes.
            return stackDocumentStates.Count;
        }

        // event raisers
        protected virtual void OnFallbackDocumentState()
        {
            // Raises the event with empty arguments and does nothing when no handler is attached.
            OnFallbackDocumentStateEvent?.Invoke(this, EventArgs.Empty);
        }
        protected virtual void OnSaveState()
        {
            OnSaveStateEvent?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Which fields are filled depends on the kind: element property notices set Element and
    /// PropertyName, adds and removes set Document and Element, and document property entries set
    /// Document and PropertyName.
    /// </summary>
    public class DocumentChangingEventArgs : EventArgs
    {
        public DocumentChangingType ChangingType;
        public string PropertyName;
        public Document Document;
        public Element Element;
    }
    /// <summary>
    /// After-change counterpart with the same field layout.
    /// </summary>
    public class DocumentChangedEventArgs : EventArgs
    {
        public DocumentChangedType ChangedType;
        public string PropertyName;
        public Document Document;
        public Element Element;
    }
}
