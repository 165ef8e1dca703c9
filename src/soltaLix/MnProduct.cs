using UnityEngine;
using UnityEngine.Purchasing;

namespace soltaLix {
	/// <summary>
	/// The store products of the game, through Unity IAP. isInit turns true once the store has
	/// answered; GetProduct then gives the product with its receipt state.
	/// </summary>
	public class MnProduct : Singleton<MnProduct>, IStoreListener {
		/// <summary>
		/// Ids of the products bought once and kept (IndexBody asks for "AllVehicles").
		/// </summary>
		public string[] idNonConsumable = { "AllVehicles" };

		[System.NonSerialized] public bool isInit;
		private IStoreController controller;

		private void Start() {
			Init();
		}

		private void Init() {
			var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
			for (int i = 0; i < idNonConsumable.Length; i++) {
				builder.AddProduct(idNonConsumable[i], ProductType.NonConsumable);
			}
			UnityPurchasing.Initialize(this, builder);
		}

		/// <summary>
		/// Null before the store is initialised or for an id the store does not know.
		/// </summary>
		public Product GetProduct(string id) {
			if (controller == null) return null;
			return controller.products.WithID(id);
		}

		public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
			Debug.Log("MnProduct OnInitialized");
			this.controller = controller;
			isInit = true;
		}

		public void OnInitializeFailed(InitializationFailureReason error) {
			Debug.LogWarning("MnProduct OnInitializeFailed: " + error);
		}

		public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
			// Non-consumables are read back through hasReceipt, so nothing else is granted here.
			Debug.Log("MnProduct ProcessPurchase");
			return PurchaseProcessingResult.Complete;
		}

		public void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
			Debug.LogWarning("MnProduct OnPurchaseFailed: " + reason);
		}
	}
}
