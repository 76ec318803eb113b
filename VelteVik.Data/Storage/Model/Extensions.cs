/*
 * Keeps the Position numbers of ordered associations in an EntityContainer in sequence: one
 * extension renumbers the items from 1, the other appends an item after the highest existing
 * Position.
 */
using System.Linq;
using VelteVik.Common;
using VelteVik.Data.Extensions;

namespace VelteVik.Data.Storage.Model
{
	public static class ImageAssociationExtensions
	{
		public static void NormalizePositions<T>(this EntityContainer<T> container) where T : Entity, IOrderedAssociation
		{
			container.EntityValues.OfType<T>().Select((item, index) => new {index, blob = item}).ToList()
				.ForEach(a => a.blob.Position = a.index + 1);
		}

		public static void Append<T>(this EntityContainer<T> container, T imageAssociation) where T : Entity, IOrderedAssociation
		{
			if (imageAssociation == null)
				return;

			// Max over nullable ints gives null for an empty container, so the first item gets
			// Position 1; with positions 1, 2, 5 the new item gets 6.
			int maxPosition = container.GetItems().Select(item => (int?)item.Position).Max().GetValueOrDefault();
			imageAssociation.Position = maxPosition + 1;
			container.Add(imageAssociation);
		}
	}
}
