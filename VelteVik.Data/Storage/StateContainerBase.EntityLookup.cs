/*
 * Maps a server transaction to the entity container its type targets and finds the affected entity
 * by reading a top-level "id" from the transaction's committed JSON. TryFindEntityForTransaction
 * chains the two steps: it picks the container by transaction type, then scans the JSON for the
 * id, then searches that container. The same class keeps static reflection caches shared by every
 * instance. It also has a PropertyChanged event that splits subscribers between a plain delegate
 * and the _propertyChanged helper. Metadata is read and written as JSON through
 * StateContainerPersistenceAdapter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.DbModel;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using VelteVik.Data.Storage.Views;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Reactive.Linq;

using SQLite.Net;

namespace VelteVik.Data.Storage
{
    /// <summary>
    /// State management object that holds the complete state for single user. To maintain local state with a single user, simply recreate the instance of
    /// this object.
    /// </summary>
    public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
    {
        /// <summary>
        /// Keyed first by declaring type and then by property name; being static, the caches are
        /// filled once and shared by every container instance.
        /// </summary>
        protected static readonly Dictionary<Type, Dictionary<string, EntityPropertyInfo>> TypeJsonPropertyCache = new Dictionary<Type, Dictionary<string, EntityPropertyInfo>>();
        protected static readonly Dictionary<Type, Dictionary<string, PropertyInfo>> TypeNonServerJsonPropertyCache = new Dictionary<Type, Dictionary<string, PropertyInfo>>();

        /// <summary>
        /// Per-property metadata computed once so that later JSON handling can check entity kinds,
        /// converters and fast accessors without repeating reflection.
        /// </summary>
        protected class EntityPropertyInfo
        {
            public PropertyInfo PropertyInfo { get; set; }

            public Boolean IsEntity { get; set; }

            public Boolean IsEntityContainer { get; set; }

            public JsonConverter JsonConverter { get; set; }

            public Type PropertyType { get { return PropertyInfo.PropertyType; } }

            public Action<Object, Object> Setter { get; set; }

            public Func<Object, Object> Getter { get; set; }

            public EntityPropertyInfo(Type parentType, PropertyInfo propertyInfo)
            {
                PropertyInfo = propertyInfo;

                // IsSubclassOf is strict, so a property declared exactly as Entity gives false
                // here; only derived types count.
                IsEntity = PropertyType.GetTypeInfo().IsSubclassOf(typeof(Entity));
                IsEntityContainer = PropertyType.IsSubclassOfGeneric(typeof(EntityContainer<>));

                // Only the first JsonConverterAttribute is used, and Activator.CreateInstance
                // needs the converter type to have a public parameterless constructor.
                var converterAttribute = propertyInfo.GetCustomAttributes().OfType<JsonConverterAttribute>().FirstOrDefault();

                if (converterAttribute != null)
                {
                    JsonConverter = (JsonConverter)Activator.CreateInstance(converterAttribute.ConverterType);
                }

                // Setter and Getter stay null unless PropertyAccessors has an entry for both the
                // parent type and this property name. Getters is read with the same keys, so it
                // must hold an entry wherever Setters does.
                if (PropertyAccessors.Setters.ContainsKey(parentType) && PropertyAccessors.Setters[parentType].ContainsKey(PropertyInfo.Name))
                {
                    Setter = PropertyAccessors.Setters[parentType][PropertyInfo.Name];
                    Getter = PropertyAccessors.Getters[parentType][PropertyInfo.Name];
                }
            }
        }

        protected static readonly object DeviceNextTransactionIdLock = new object();

        /// <summary>
        /// Pairs a property with the old and new entity it was compared between.
        /// </summary>
        public class ComparePropsTrace
        {
            public PropertyInfo Property { get; set; }

            public Entity Old { get; set; }

            public Entity New { get; set; }
        }

        /// <summary>
        /// Find the entity collection instance that the give transaction would use based on the transaction type being sent.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public IEntityContainer TryFindEntityContainerForTransaction(Transaction transaction)
        {
            // Stays null for any transaction type not listed below, so callers get null rather
            // than an exception for unknown types.
            IEntityContainer targetEntityContainer = null;

            // Several type families share a container: both organisation list groups resolve to
            // OrganisationLists, report transactions resolve to PunchLists, and SEND_MEMO joins
            // the memo group on Memos.
            switch (transaction.TransactionType)
            {
                case TransactionType.UPDATE_ORGANISATION:
                    targetEntityContainer = Organisations;
                    break;
                case TransactionType.NEW_USER:
                case TransactionType.UPDATE_USER:
                    targetEntityContainer = Users;
                    break;
                case TransactionType.NEW_PROJECT:
                case TransactionType.UPDATE_PROJECT:
                    targetEntityContainer = Projects;
                    break;
                case TransactionType.NEW_PROJECT_MEMBER:
                case TransactionType.UPDATE_PROJECT_MEMBER:
                case TransactionType.DELETE_PROJECT_MEMBER:
                    targetEntityContainer = ProjectMembers;
                    break;
                case TransactionType.NEW_TEMPLATE:
                case TransactionType.UPDATE_TEMPLATE:
                case TransactionType.PUBLISH_TEMPLATE:
				case TransactionType.DELETE_TEMPLATE:
                case TransactionType.UPDATE_PUBLISHED_OR_ARCHIVED_TEMPLATE:
                    targetEntityContainer = Templates;
                    break;
                case TransactionType.NEW_ORGANISATION_LIST:
                case TransactionType.UPDATE_ORGANISATION_LIST:
                case TransactionType.DELETE_ORGANISATION_LIST:
                case TransactionType.ADD_ORGANISATION_LIST_ITEM:
                case TransactionType.IMPORT_ORGANISATION_LIST:
                    targetEntityContainer = OrganisationLists;
                    break;
                case TransactionType.CREATE_ORGANISATION_LIST:
                case TransactionType.UPDATE_ORGANISATION_LIST_2:
                case TransactionType.UPDATE_ORGANISATION_LIST_ITEMS:
                case TransactionType.UPGRADE_V1_ORGANISATION_LIST:
                case TransactionType.DELETE_ORGANISATION_LIST_2:
                    targetEntityContainer = OrganisationLists;
                    break;
                case TransactionType.NEW_PROJECT_LIST:
                case TransactionType.UPDATE_PROJECT_LIST:
                case TransactionType.DELETE_PROJECT_LIST:
                case TransactionType.ADD_PROJECT_LIST_ITEM:
                    targetEntityContainer = ProjectLists;
                    break;
                case TransactionType.NEW_STANDARD_PROJECT_LIST:
                case TransactionType.UPDATE_STANDARD_PROJECT_LIST:
                case TransactionType.DELETE_STANDARD_PROJECT_LIST:
                    targetEntityContainer = StandardProjectLists;
                    break;
                case TransactionType.NEW_FORM:
                case TransactionType.UPDATE_FORM:
                case TransactionType.DELETE_FORM:
                    targetEntityContainer = Forms;
                    break;
                case TransactionType.NEW_ACTION:
                case TransactionType.UPDATE_ACTION:
                case TransactionType.DELETE_ACTION:
                    targetEntityContainer = Actions;
                    break;
                case TransactionType.NEW_DRAWING:
                case TransactionType.UPDATE_DRAWING:
                case TransactionType.DELETE_DRAWING:
                    targetEntityContainer = Drawings;
                    break;
                case TransactionType.IMPORT_DRAWINGS:
                    targetEntityContainer = Drawings;
                    break;
                case TransactionType.NEW_USER_DRAWING_EVENT:
                    targetEntityContainer = UserDrawingEvents;
                    break;
				case TransactionType.NEW_COMPANY:
                case TransactionType.UPDATE_COMPANY:
                    targetEntityContainer = Companies;
                    break;
                case TransactionType.NEW_MEMO:
                case TransactionType.UPDATE_MEMO:
                case TransactionType.RESPOND_TO_RFI:
                case TransactionType.DELETE_MEMO:
                    targetEntityContainer = Memos;
                    break;
                case TransactionType.SEND_MEMO:
                    targetEntityContainer = Memos;
                    break;
                case TransactionType.NEW_REPORT:
                case TransactionType.UPDATE_REPORT:
                case TransactionType.DELETE_REPORT:
                    targetEntityContainer = PunchLists;
                    break;
                case TransactionType.SEND_REPORT:
                    targetEntityContainer = PunchLists;
                    break;
                case TransactionType.NEW_WBS_ITEM:
                case TransactionType.UPDATE_WBS_ITEM:
                case TransactionType.DELETE_WBS_ITEM:
                    targetEntityContainer = WorkBreakdownStructureItems;
                    break;
                case TransactionType.WBS_IMPORT:
                    targetEntityContainer = WorkBreakdownStructureItems;
                    break;
                case TransactionType.CREATE_DEFAULT_USER_PROFILE:
                case TransactionType.UPDATE_DEFAULT_USER_PROFILE:
                    targetEntityContainer = DefaultUserProfiles;
                    break;
                case TransactionType.CREATE_PROJECT_USER_PROFILE:
                case TransactionType.UPDATE_PROJECT_USER_PROFILE:
                    targetEntityContainer = ProjectUserProfiles;
                    break;
                case TransactionType.DELETE_PROJECT_USER_PROFILE:
                    targetEntityContainer = ProjectUserProfiles;
                    break;
                case TransactionType.NEW_DRAWING_ANNOTATION:
                case TransactionType.UPDATE_DRAWING_ANNOTATION:
                case TransactionType.DELETE_DRAWING_ANNOTATION:
					targetEntityContainer = DrawingAnnotations;
					break;
				case TransactionType.CREATE_APPROVER_TYPE:
                case TransactionType.UPDATE_APPROVER_TYPE:
                case TransactionType.DELETE_APPROVER_TYPE:
					targetEntityContainer = ApproverTypes;
					break;
                case TransactionType.CREATE_CUSTOM_FILTER_LABEL:
                case TransactionType.UPDATE_CUSTOM_FILTER_LABEL:
                case TransactionType.DELETE_CUSTOM_FILTER_LABEL:
                    targetEntityContainer = CustomFilterLabels;
                    break;
                // Unlisted types fall through here and leave the result null.
                default:
                    break;
            }

            return targetEntityContainer;
        }

        /// <summary>
        /// Returns null when the type has no container or the committed JSON yields no id. When an
        /// id is found but nothing matches, or the match is not an EntityRoot, it returns a tuple
        /// whose second item is null.
        /// </summary>
        public Tuple<IEntityContainer, EntityRoot> TryFindEntityForTransaction(Transaction transaction)
        {
            var targetEntityContainer = TryFindEntityContainerForTransaction(transaction);

            if (targetEntityContainer != null)
            {
                // The id is taken from Committed, so only the committed payload decides which
                // entity is meant; for example UPDATE_FORM with {"id":42} searches Forms for Id
                // 42.
                var serverGeneratedId = TryFindIdInJson(transaction.Committed);

                if (serverGeneratedId != null)
                {
                    return Tuple.Create(targetEntityContainer, targetEntityContainer.Find(item => item.Id == serverGeneratedId) as EntityRoot);
                }
            }

            return null;
        }

        /// <summary>
        /// Scans only top-level properties and returns the first one named exactly "id"
        /// (case-sensitive). Null or whitespace input returns null without creating a reader.
        /// </summary>
        private int? TryFindIdInJson(string json)
        {
            if (!String.IsNullOrWhiteSpace(json))
            {
                using (var reader = new JsonTextReader(new StringReader(json)))
                {
                    // The loop ends at the first EndObject token. Skipping an object-valued
                    // property leaves the reader on that object's closing brace, which also ends
                    // the loop. For example {"id":7,"a":{}} returns 7, but {"a":{"x":1},"id":7}
                    // returns null. Array values end on EndArray and the scan continues.
                    while (reader.TokenType != JsonToken.EndObject)
                    {
                        // Read returns false at the end of input, which covers truncated JSON that
                        // has no closing brace.
                        if (!reader.Read())
                        {
                            break;
                        }

                        if (reader.TokenType == JsonToken.PropertyName)
                        {
                            if (reader.Value as string == "id")
                            {
                                // ReadAsInt32 returns a nullable int, so "id":null gives null
                                // here.
                                return reader.ReadAsInt32();
                            }

                            // Skip moves past the property's whole value, including nested objects
                            // and arrays, so an "id" inside a nested object is never matched.
                            reader.Skip();
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Holds only the subscribers routed away from _propertyChanged by the test in the add
        /// accessor.
        /// </summary>
        private event PropertyChangedEventHandler _uwpPropertyChangedHandler;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Because && binds tighter than ||, a handler goes to the plain delegate when its
                // method info is null or when it is an instance method with a null Target. All
                // other handlers go to _propertyChanged.
                if (value.GetMethodInfo() == null || !value.GetMethodInfo().IsStatic && value.Target == null)
                {
                    _uwpPropertyChangedHandler += value;
                    return;
                }

                _propertyChanged.Subscribe(value);
            }
            remove
            {
                // Uses the same test as add, so each handler is removed from the store it was
                // added to.
                if (value.GetMethodInfo() == null || !value.GetMethodInfo().IsStatic && value.Target == null)
                {
                    _uwpPropertyChangedHandler -= value;
                    return;
                }

                _propertyChanged.Unsubscribe(value);
            }
        }

        /// <summary>
        /// By INotifyPropertyChanged convention, a null property name signals that all properties
        /// changed.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName = null)
        {
            // Subscribers on _propertyChanged are raised first, then each plain handler is called
            // separately.
            _propertyChanged.Raise(this, new PropertyChangedEventArgs(propertyName));

            // The fallback empty array covers the case where no plain handlers are subscribed.
            foreach (var handler in _uwpPropertyChangedHandler?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    // Each handler is invoked on its own so that one failure does not stop the
                    // rest of the invocation list.
                    handler.DynamicInvoke(this, new PropertyChangedEventArgs(propertyName));
                }
                catch (Exception)
                {
                    // A handler that throws is swallowed and unsubscribed, so it is never called
                    // again on later notifications.
                    _uwpPropertyChangedHandler -= (PropertyChangedEventHandler)handler;
                }
            }
        }

        /// <summary>
        /// Returns default(T) when the stored value is null or whitespace, for example 0 for int
        /// and null for reference types.
        /// </summary>
        public T GetMetadata<T>(string key)
        {
            var json = StateContainerPersistenceAdapter.GetMetadata(key);

            if (!String.IsNullOrWhiteSpace(json))
            {
                return JsonConvert.DeserializeObject<T>(json);
            }

            return default(T);
        }

        public void SetMetadata<T>(string key, T value)
        {
            // A null value is stored as null rather than as the JSON text "null", so GetMetadata
            // later returns default(T) for it.
            var json = value != null ? JsonConvert.SerializeObject(value) : null;

            StateContainerPersistenceAdapter.SetMetadata(key, json);
        }

        /// <summary>
        /// Matches an "id" key directly followed by a negative integer with no whitespace, such as
        /// "id":-3; "id": -3 does not match.
        /// </summary>
        private static Regex CheckForNegativeIdsRegex = new Regex(@"\""id\"":-\d+");

        /// <summary>
        /// Cache from a type to a MethodInfo, kept static so every instance shares it.
        /// </summary>
        private static Dictionary<Type, MethodInfo> PropertyToTypedApplyJObjectToModel = new Dictionary<Type, MethodInfo>();

        /// <summary>
        /// Resolved once when the type initializes; GetRuntimeProperty returns null if
        /// FormFieldBase has no Value property.
        /// </summary>
        private static PropertyInfo FormFieldValueProperty = typeof(FormFieldBase).GetRuntimeProperty("Value");
    }
}
