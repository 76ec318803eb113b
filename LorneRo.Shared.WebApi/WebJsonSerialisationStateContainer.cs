using VelteVik.Data.Api;
using VelteVik.Data.Storage;
using VelteVik.Data.Storage.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace LorneRo.Shared.WebApi
{
	// Writes an entity as the web page reads it (the committed JSON of a transaction),
	// the counterpart of WebJsonApplyStateContainer, which applies the page's JSON back.
	public class WebJsonSerialisationStateContainer : StateContainerBase
	{
		/// <summary>
		/// A null projectStateContainer passes a null App to the base.
		/// </summary>
		public WebJsonSerialisationStateContainer(IProjectStateContainer projectStateContainer) : base(projectStateContainer?.App, null)
		{
		}

		public override string DataStoreKey
		{
			get { return null; }
		}

		/// <summary>
		/// Compares the entity against null, so every property is written, then returns the JSON
		/// text.
		/// </summary>
		public string SerializeForWebApi(Entity entity)
		{
			var writer = new StringWriter();
			var json = CreateJsonTextWriter(writer);
			CompareProps(json, null, entity, false);
			json.Flush();
			return writer.ToString();
		}

		/// <summary>
		/// Only EntityReference properties are handled here, and only while a writer is present.
		/// Everything else follows the base comparison.
		/// </summary>
		protected override void ComparePropsSetValue<T>(T old, T @new, bool submitted, JsonWriter json, PropertyInfo propertyInfo, string jsonPropertyName)
		{
			// the page reads a reference as a plain id (see WebJsonApplyStateContainer.ApplyJObjectToModelSetProperty)
			if (json != null && propertyInfo.PropertyType == typeof(EntityReference))
			{
				json.WritePropertyName(jsonPropertyName);
				json.WriteValue((int?)(propertyInfo.GetValue(@new) as EntityReference));
			}
			else
				base.ComparePropsSetValue(old, @new, submitted, json, propertyInfo, jsonPropertyName);
		}

		/// <summary>
		/// Always an empty transaction list, as in WebJsonApplyStateContainer.
		/// </summary>
		protected override Task<Transactions> GetTransactionsFromServerApi(int after)
		{
			return Task.FromResult(new Transactions { All = new List<Transaction>() });
		}

		protected override string GetPersistTransactionsFileName(PersistType type)
		{
			// There is no file used by this implementation.
			throw new NotSupportedException();
		}
	}
}
