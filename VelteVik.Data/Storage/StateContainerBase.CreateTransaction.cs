/*
 * Turns changes to entities into transaction payloads and applies incoming JSON to entity
 * containers. CreateTransaction runs CompareProps twice over an old/new pair. The submitted pass
 * writes nested objects under "_attributes" keys and leaves out ids that are not positive; the
 * committed pass always writes ids and raises the lock version. Both strings are stored on an
 * UnsubmittedTransaction along with previous transaction ids, location and file attachments.
 * CompareProps and FindFiles walk a per-type cache of JSON-named, non-server-managed properties
 * and recurse into nested entities and entity containers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using VelteVik.Common;
using VelteVik.Data.Api;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using File = VelteVik.Data.Storage.Model.File;

namespace VelteVik.Data.Storage
{
	public abstract partial class StateContainerBase : INotifyPropertyChanged, IStateContainerBase
	{
		/// <summary>
		/// Reads three kinds of children: items of an "added" array are applied with the flag
		/// false, and items of a "deleted" array with true. Children whose names parse as integers
		/// go back through ApplyJObjectToModelEntityContainer with the caller's isDelete. The typed
		/// method is invoked on this instance with arguments (transaction, token, container, flag),
		/// so its signature must match. An "added" or "deleted" that is missing or not an array is
		/// skipped.
		/// </summary>
		protected void ApplyJObjectToModelEntityContainerAsObject(Transaction transaction, object model, JProperty jObjectProp, IEntityContainer modelContainer, MethodInfo applyJObjectToModelTypedMethod, bool isDelete)
		{
			var addedProp = jObjectProp.Value.Children<JProperty>().FirstOrDefault(item => item.Name == "added");
			if (addedProp != null && addedProp.Value.Type == JTokenType.Array)
			{
				foreach (var addedJToken in ApplyJObjectToModelEntityContainerAsObjectValues(addedProp, modelContainer))
				{
					applyJObjectToModelTypedMethod.Invoke(this, new object[] {transaction, addedJToken, modelContainer, false});
				}
			}

			var deletedProp = jObjectProp.Value.Children<JProperty>().FirstOrDefault(item => item.Name == "deleted");
			if (deletedProp != null && deletedProp.Value.Type == JTokenType.Array)
			{
				foreach (var deletedJToken in ApplyJObjectToModelEntityContainerAsObjectValues(deletedProp, modelContainer))
				{
					applyJObjectToModelTypedMethod.Invoke(this, new object[] {transaction, deletedJToken, modelContainer, true});
				}
			}

			var tempId = 0;
			// tempId only receives the parse result; a child named "12" qualifies, while "added"
			// or "deleted" does not.
			var igd = jObjectProp.Value.Children<JProperty>().Where(item => int.TryParse(item.Name, out tempId)).ToArray();
			if (igd.Length > 0)
			{
				foreach (var childProperty in igd)
				{
					ApplyJObjectToModelEntityContainer(transaction, model, childProperty.Value, modelContainer, applyJObjectToModelTypedMethod, isDelete);
				}
			}
		}

		/// <summary>
		/// Yields values lazily. An integer becomes a full object when the container's entity type
		/// declares a constructor taking one int, public or not. For example, 5 becomes the
		/// serialized JSON of that type constructed with 5. Other values, and integers with no such
		/// constructor, pass through unchanged.
		/// </summary>
		protected IEnumerable<JToken> ApplyJObjectToModelEntityContainerAsObjectValues(JProperty jObjectProp, IEntityContainer modelContainer)
		{
			foreach (var jVal in jObjectProp.Values())
			{
				if (jVal.Type == JTokenType.Integer)
				{
					var intConstructor = modelContainer.GetEntityType().GetTypeInfo().DeclaredConstructors.FirstOrDefault(item => item.GetParameters()?.Length == 1 && item.GetParameters()[0].ParameterType == typeof (int));
					if (intConstructor != null)
					{
						var item = intConstructor.Invoke(new object[] {jVal.Value<int>()});
						yield return JObject.Parse(JsonConvert.SerializeObject(item));
						continue;
					}
				}
				yield return jVal;
			}
		}

		/// <summary>
		/// Keys are the JsonProperty name, or the CLR property name when there is no attribute.
		/// Every call after the first returns the same cached dictionary for the type. ToDictionary
		/// throws if two properties share a JSON name.
		/// </summary>
		protected virtual Dictionary<string, EntityPropertyInfo> GetJsonPropertiesForType(Type type)
		{
			Dictionary<string, EntityPropertyInfo> byJsonProperty;
			if (!TypeJsonPropertyCache.TryGetValue(type, out byJsonProperty))
			{
				byJsonProperty = type.GetCachedRuntimeProperties().Select(item => new
				{
					prop = item,
					propAttr = item.GetCustomAttribute<JsonPropertyAttribute>()
				}).ToDictionary(item => (item.propAttr ?? new JsonPropertyAttribute(item.prop.Name)).PropertyName, item => new EntityPropertyInfo(type, item.prop));
				TypeJsonPropertyCache[type] = byJsonProperty;
			}
			return byJsonProperty;
		}

		/// <summary>
		/// Unlike GetJsonPropertiesForType, this keeps only properties that have JsonProperty and
		/// lack ServerManaged. Server-managed or unattributed properties are therefore never diffed
		/// by CompareProps or searched by FindFiles.
		/// </summary>
		protected virtual Dictionary<string, PropertyInfo> GetNonServerJsonPropertiesForType(Type type)
		{
			Dictionary<string, PropertyInfo> byJsonProperty;
			if (!TypeNonServerJsonPropertyCache.TryGetValue(type, out byJsonProperty))
			{
				byJsonProperty = type.GetCachedRuntimeProperties()
					.Select(item => new
					{
						prop = item,
						propAttr = item.GetCustomAttribute<JsonPropertyAttribute>()
					}).Where(item => item.propAttr != null && item.prop.GetCustomAttribute<ServerManagedAttribute>() == null).ToDictionary(item => item.propAttr.PropertyName, item => item.prop);
				TypeNonServerJsonPropertyCache[type] = byJsonProperty;
			}
			return byJsonProperty;
		}

		/// <summary>
		/// DateTime values written through this writer use the "yyyy-MM-dd" format string, so any
		/// time of day is dropped from both transaction strings.
		/// </summary>
		protected virtual JsonTextWriter CreateJsonTextWriter(StringWriter stringWriter)
		{
			var jsonWriter = new JsonTextWriter(stringWriter);
			jsonWriter.DateFormatHandling = DateFormatHandling.IsoDateFormat;
			jsonWriter.DateFormatString = "yyyy-MM-dd";
			return jsonWriter;
		}

		/// <summary>
		/// existing may be null for a new entity. The PreCreateTransaction hooks run before any
		/// diffing, so changes they make appear in both payloads.
		/// </summary>
		public UnsubmittedTransaction CreateTransaction<T>(TransactionType transactionType, T existing, T entity) where T : EntityRoot
		{
			(existing as IPreCreateTransaction)?.PreCreateTransaction(this);

			(entity as IPreCreateTransaction)?.PreCreateTransaction(this);

			var submitted = new StringWriter();
			var submittedJson = CreateJsonTextWriter(submitted);
			// The same pair is diffed twice, and only the submitted flag differs between the
			// passes.
			CompareProps(submittedJson, existing, entity, true);

			var committed = new StringWriter();
			var committedJson = CreateJsonTextWriter(committed);
			CompareProps(committedJson, existing, entity, false);

			// Buffered JSON must be flushed before the StringWriters are read below.
			submittedJson.Flush();
			submitted.Flush();
			committedJson.Flush();
			committed.Flush();

			var utx = new UnsubmittedTransaction();
			// The virtual hook runs first, and type and status are then set again, so an override
			// cannot change those two values.
			PrepareUnsubmittedTransaction(utx, transactionType);
			utx.TransactionType = transactionType;
			utx.Status = TransactionStatus.SUBMITTED;
			utx.Submitted = submitted.ToString();
			utx.Committed = committed.ToString();
			// ToList gives the transaction its own lists, and a null existing yields empty lists.
			utx.PreviousTransactionIds = ((existing as EntityRoot)?.TransactionIds ?? new List<int>()).ToList();
			utx.PreviousUnsubmittedTransactionIds = ((existing as EntityRoot)?.UnsubmittedTransactionIds ?? new List<int>()).ToList();

			utx.TransactionLocation = App.As<ISettingsProviderWithLocation>()?.CurrentLocation;

			var attachments = FindAttachments(entity).ToList();
			// When no attachments are found the property is null, not an empty list.
			utx.Attachments = attachments.Count > 0 ? attachments : null;

			return utx;
		}


		public UnsubmittedTransaction CreateTransaction<T>(TransactionType transactionType, EntityContainer<T> container, T entity) where T : EntityRoot
		{
			// a new item (id -1) takes its own unsubmitted id (below -1), which its transactions carry
			if (entity.Id == -1)
				entity.Id = GetNextId();
			return CreateTransaction(transactionType, container.GetById(entity.Id), entity);
		}

		/// <summary>
		/// A null writer makes every json?. call a no-op, so only the trace of differing properties
		/// is produced, using the submitted rules.
		/// </summary>
		public List<ComparePropsTrace> CompareProps<T>(T old, T @new) where T : Entity
		{
			return CompareProps(null, old, @new);
		}

		protected virtual void PrepareUnsubmittedTransaction(UnsubmittedTransaction unsubmittedTransaction, TransactionType transactionType)
		{
			unsubmittedTransaction.TransactionType = transactionType;
			unsubmittedTransaction.Status = TransactionStatus.SUBMITTED;
		}

		/// <summary>
		/// Keeps only files with a non-blank AttachmentName whose Id is not greater than zero.
		/// </summary>
		public IEnumerable<Attachment> FindAttachments(Entity entity)
		{
			var fileInfo = FindFiles(entity).Select(item => item.Item2);
			var attachments = fileInfo.Where(item => !string.IsNullOrWhiteSpace(item.AttachmentName) && !(item.Id > 0));

			return attachments.Select(file => new Attachment()
			{
				Id = file.Id,
				FileName = file.Name,
				AttachmentName = file.AttachmentName,
				ContentType = file.ContentType,
				DataMD5 = file.DataMD5
			}).ToList();
		}

		/// <summary>
		/// Yields (owning entity, file) pairs lazily. A container's value is read as an IDictionary
		/// and each value is searched. A File property is yielded without being searched further.
		/// Other nested entities are searched, and null ones are skipped.
		/// </summary>
		public IEnumerable<Tuple<Entity, File>> FindFiles(Entity entity)
		{
			var propsByName = GetNonServerJsonPropertiesForType(entity.GetType());
			foreach (var kvp in propsByName)
			{
				var prop = kvp.Value;
				var isEntityContainer = prop.PropertyType.IsSubclassOfGeneric(typeof(EntityContainer<>));
				var isEntityProp = prop.PropertyType.GetTypeInfo().IsSubclassOf(typeof(Entity));
				if (isEntityContainer)
				{
					var entityChildren = prop.GetValue(entity) as IDictionary;
					foreach (var childKey in entityChildren.Keys)
					{
						foreach (var item in FindFiles(entityChildren[childKey] as Entity))
						{
							yield return item;
						}
					}
				}
				else if (isEntityProp)
				{
					var entityProp = prop.GetValue(entity) as Entity;
					if (entityProp != null)
					{
						var entityProp1 = entityProp as File;
						if (entityProp1 != null)
						{
							yield return Tuple.Create(entity, entityProp1);
						}
						else
						{
							foreach (var item in FindFiles(entityProp))
							{
								yield return item;
							}
						}
					}
				}
			}
		}

		protected List<ComparePropsTrace> CompareProps<T>(JsonWriter json, T old, T @new, bool submitted = true, bool isDelete = false) where T : Entity
		{
			var trace = new List<ComparePropsTrace>();

			json?.WriteStartObject();
			// In the submitted form, an entity whose id is zero or negative gets no "id"; the
			// committed form always includes it.
			if (@new.Id > 0 || !submitted)
			{
				json?.WritePropertyName("id");
				json?.WriteValue(@new.Id);
			}

			if (@new is EntityRoot)
			{
				var entityRoot = @new as EntityRoot;
				// A negative LockVersion writes nothing. For an update (old present), the
				// committed form writes the next version and the submitted form the current one;
				// for example, 3 is submitted as 3 and committed as 4.
				if (entityRoot.LockVersion >= 0)
				{
					json?.WritePropertyName("lock_version");
					if (old != null && !submitted)
					{
						json?.WriteValue(entityRoot.LockVersion + 1);
					}
					else
					{
						json?.WriteValue(entityRoot.LockVersion);
					}
				}
			}

			var propsByName = GetNonServerJsonPropertiesForType(@new.GetType());

			// If any property of a File differs, isFile forces every plain property to be written
			// and traced, so a changed file is sent whole.
			var isFile = @new is File && propsByName.Any(p => !ArePropertyValuesEqual(p.Value, old, @new));
			foreach (var kvp in propsByName)
			{
				var key = kvp.Key;
				var prop = kvp.Value;
				var isEntityContainer = prop.PropertyType.IsSubclassOfGeneric(typeof(EntityContainer<>));
				var isEntityProp = prop.PropertyType.GetTypeInfo().IsSubclassOf(typeof(Entity));
				if (isEntityContainer)
				{
					ComparePropsSetEntityContainer(trace, old, @new, submitted, json, prop, key);
				}
				else if (isEntityProp)
				{
					var entityProp = prop.GetValue(@new) as Entity;
					var entityPropOld = old != null ? prop.GetValue(old) as Entity : null;
					if (entityProp != null)
					{
						var subwriter = new StringWriter();
						var subjson = CreateJsonTextWriter(subwriter);
						// If the new nested entity does not match the old one's JSON, it is diffed
						// against null, so all its properties count as new.
						if (entityPropOld != null && entityProp is IMatchesJToken)
						{
							var entityPropOldJson = JToken.Parse(entityPropOld.AsJson(false));
							if (!(entityProp as IMatchesJToken).MatchesJToken(entityPropOldJson))
							{
								entityPropOld = null;
							}
						}
						var subResult = CompareProps(subjson, entityPropOld, entityProp, submitted);
						// A nested object is written only if something in it differs, or if
						// ComparePropsShouldEmit allows it with a default of false.
						if (subResult.Count > 0 || ComparePropsShouldEmit(prop, @new, old, submitted, false))
						{
							trace.AddRange(subResult);

							subjson.Flush();
							subwriter.Flush();

							json?.WritePropertyName(submitted ? key + "_attributes" : key);
							json?.WriteRawValue(subwriter.ToString());
						}
					}
				}
				else
				{
					var isEqual = ArePropertyValuesEqual(prop, old, @new);
					// Unsaved entities (negative id) and JsonAlwaysEmit properties are written
					// even when unchanged, but only a real difference or a changed file adds a
					// trace entry.
					if (!isEqual || isFile || @new.Id < 0 || prop.GetCustomAttribute(typeof(JsonAlwaysEmitAttribute)) != null)
					{
						if (ComparePropsShouldEmit(prop, @new, old, submitted))
						{	
							ComparePropsSetValue(old, @new, submitted, json, prop, key);
						}
						if (!isEqual || isFile)
						{
							trace.Add(new ComparePropsTrace() { Property = prop, Old = old, New = @new });
						}
					}
				}
			}

			// The delete marker is written after the properties and before the hook.
			if (isDelete)
			{
				json?.WritePropertyName("_destroy");
				json?.WriteValue(true);
			}

			// The hook runs before the object is closed, so overrides can append their own
			// properties.
			AfterCompareProps(json, old, @new, submitted, isDelete);

			json?.WriteEndObject();
			return trace;
		}

		protected virtual bool ComparePropsShouldEmit(PropertyInfo propertyInfo, Entity @new, Entity old, bool? submitted = null, bool @default = true)
		{
			if (submitted.HasValue && !submitted.Value && @new is FormFieldBase && propertyInfo.Name == "Value")
			{
				return true;
			}

			var shouldEmit = propertyInfo.GetCustomAttribute<JsonConditionalEmitAttribute>()?.ShouldEmit(@new, old, submitted ?? false);
			return shouldEmit ?? @default;
		}
	}
}
