/*
 * Keeps an observable list of delivery parsers, so each change raises a collection notification.
 * The add methods append an item and then call its InsertData with the item's own fields.
 * SwapProvider replaces an item in place by id and resets the new item's cached state.
 * Remove(string) drops the first item with a given id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Classes
{
    public class ClaseDeliverParserCollection : ObservableCollection<ClaseDeliverParser>
	{
		public ClaseDeliverParserCollection() { }

		public ClaseDeliverParserCollection(List<ClaseDeliverParser> deliveries)
		{
			foreach (var deliver in deliveries)
			{
				Add(deliver);
			}
		}

		public void AddInsertDeliver(ClaseDeliverParser deliver)
		{
			Add(deliver);
			deliver.InsertData(deliver.nombre, deliver.numSeguimiento, deliver.codPostal, deliver.timeStart, deliver.codeCountry, deliver.phoneNumber, deliver.nameInitial, deliver.houseNumber, deliver.userService, deliver.cultureService, deliver.orderNumberService);
		}

		public void AddDeliver(ClaseDeliverParser deliver)
		{
			Add(deliver);
			// Unlike AddInsertDeliver, this trims the tracking number, so surrounding whitespace
			// is dropped before InsertData receives it.
			deliver.InsertData(deliver.nombre, deliver.numSeguimiento.Trim(), deliver.codPostal, deliver.timeStart, deliver.codeCountry, deliver.phoneNumber, deliver.nameInitial, deliver.houseNumber, deliver.userService, deliver.cultureService, deliver.orderNumberService);
		}

		public void SwapProvider(ClaseDeliverParser newProvider)
		{
			// First throws InvalidOperationException when no item has this id.
			var provider = this.First(p => p.id == newProvider.id);
			var index = this.IndexOf(provider);
			newProvider.id = provider.id;

			newProvider.estados = new(); // Empty result cache array
			newProvider.entregado = false;
			newProvider.error = 0;

			// SetItem keeps the same position and raises a single Replace notification.
			SetItem(index, newProvider);
		}

		public void Remove(string id)
		{
			var bubble = this.FirstOrDefault(p => p.id == id);
			if (bubble == null)
				return;

			Remove(bubble);
		}
	}
}
