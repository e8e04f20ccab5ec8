/*
 * An in-app billing product with its name, id and purchase state.
 */
using Plugin.InAppBilling;

namespace BrimeVo.ViewModels
{
	public interface IInAppProduct
	{
		InAppBillingProduct Product { get; }
		string ProductName { get; }
		string ProductId { get; }
		bool Purchased { get; }
	}
}
