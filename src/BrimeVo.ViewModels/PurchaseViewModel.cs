/*
 * Supplies the order page: a translated title fetched on each read, and a fixed list holding
 * exactly one ShopViewModel.
 */
using System.Collections.Generic;
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Helpers;
using BrimeVo.Services;

namespace BrimeVo.ViewModels
{
	public class PurchaseViewModel
	{
		public string PageTitle => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.menuBestellen");

		public List<ShopViewModel> Shops { get; }

		public PurchaseViewModel()
		{
			Shops = new List<ShopViewModel> { new ShopViewModel() };
		}

	}
}
