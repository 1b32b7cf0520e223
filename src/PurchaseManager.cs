using UnityEngine;
using System.Collections;

/* Clase que controla el manejo de las compras integradas
 * 
 * 
 * Esta clase contiene las licencias, llamadas al manager (IAB y similares)
 * El manager contiene las llamadas al sistema y los datos a tratar
 * La estructura esta pensada para sistemas externos (iAd, generales)
 * 
 */

public class PurchaseManager : MonoBehaviour {
	
	//Si está en Android, cargar estos dos elementos
	public GameObject androidListener; //Game Manager
	public GameObject androidManager;
	public string androidKey;
	public string androidFullVersionIdProduct;
	/// <summary>
	/// Desktop reuses the Android id, so simulated purchases match the same product check.
	/// </summary>
	private string deviceProductId; //Para android y desktop permite probar el fullVersion con android
	
	private GameObject androidListenerInstance;
	private GameObject androidManagerInstance;
	
	
	//Si está en iOS, cargar estos elementos
	public GameObject iOSListener; //Game Manager
	public GameObject iOSManager;
	public string iOSFullVersionIdProduct;
	
	private GameObject iOSListenerInstance;
	private GameObject iOSManagerInstance;
	
	
	private string mobileConsole = "---------------------------------------------------------------------------------------------------------";
	
	//Variables
	public bool androidDevice;
	public bool iOSDevice;
	public bool desktop;
	
	public bool readyForPurchase;
	public bool firstRestoreDone;
	public bool restoreLiteVersion;
	public bool doingPayment;
	
	//Simulator variables
	public bool simulateInAppNotSupported;
	public bool purchaseOnRestore;
	public PurchaseResponse purchaseResponse;
	public bool restoreFail;
	
	private bool isTest = false;
	
	
	/// <summary>
	/// Platform billing prefabs are instantiated here and destroyed in OnDestroy.
	/// </summary>
	void Awake() {
		StaticManager.purchaseManager = this;
		
		//Modulos para android
		if (Application.platform == RuntimePlatform.Android) {
			androidDevice=true;
			myPrint("KEY: "+androidKey);
			myPrint("ID: "+androidFullVersionIdProduct);
			
			myPrint("I'm on Android. Awake PurchaseManager");
			
			deviceProductId = androidFullVersionIdProduct;
			
		    androidManagerInstance = (GameObject) Instantiate(androidManager);
		    androidListenerInstance = (GameObject) Instantiate(androidListener);
			
			myPrint("Instantiate Manager and Listener");
		}
		//Modulos para ios
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			myPrint("PurchaseManager.Awake() // iOS start");
			
			iOSDevice = true;
			deviceProductId = iOSFullVersionIdProduct;
			
			myPrint("APP ID: "+deviceProductId);
			
		    iOSManagerInstance = (GameObject) Instantiate(iOSManager);
		    iOSListenerInstance = (GameObject) Instantiate(iOSListener);
			
			myPrint("PurchaseManager.Awake() // Manager and Listener instantiated");
		}
		else {
			desktop = true;
			
			myPrint("I'm on desktop. Awake PurchaseManager");
			myPrint("No instantiate");
			
			deviceProductId = androidFullVersionIdProduct;
		}
	}
	
	// Use this for initialization
	void Start () {
		initPurchaseManager();
	}
	
	void OnDestroy () {
		StaticManager.purchaseManager = null;
		
		if (androidDevice) {
			myPrint("I'm on Android. OnDestroy PurchaseManager");
			
			IABAndroid.stopBillingService();
		    Destroy(androidListenerInstance);
		    Destroy(androidManagerInstance);
			
			myPrint("DestroyObjects");
		}
		else if (iOSDevice) {
			myPrint("PurchaseManager.OnDestroy() // iOS start");
			
		    Destroy(iOSListenerInstance);
		    Destroy(iOSManagerInstance);
			
			myPrint("PurchaseManager.OnDestroy() // Manager and listener destroyed");
		}
		else {
			myPrint("I'm on desktop. OnDestroy PurchaseManager");
			myPrint("No destroyObjects");
		}
		waitingForRestoreTransactions=false;		
	}
	
	/// <summary>
	/// Logging has no effect. The calls only mark the flow.
	/// </summary>
	public void myPrint (string text) {
	}
	
	public void initPurchaseManager () {
		
		//Inicia el módulo de compras
		if (androidDevice) {
			myPrint("Init Android.");
			
			IABAndroid.init(androidKey);
		}
		else if (! iOSDevice) {
			myPrint("Init desktop. Llamar a inAppSupported(true).");
			// Desktop simulates a supported store immediately.
			inAppSupported(true); //No vamos a comprobar nada en restore porque si es full no estamos aqui
		}
	}
	
	public void buyFullVersion() {
		
		// The flag blocks a second request. Every response path sets it back to true.
		if (readyForPurchase) {
			myPrint("PurchaseManager.buyFullVersion() // Ready");
			readyForPurchase=false;
			
			//Comprobamos que estan las compras habilitadas
			if (androidDevice) {
				StaticManager.gameManagerScript.showInfoPanel("Wait a moment,\nyou will receive a notification.", true);
				
				// The answer arrives asynchronously through inAppSupported.
				IABAndroid.startCheckBillingAvailableRequest();
				//Con esto comprueba inAppssupported
			}
			else if (! iOSDevice) { //Desktop
				StaticManager.gameManagerScript.showInfoPanel("Wait a moment,\nyou will receive a notification.", true);
				
				myPrint("Simulo comprobacion (desktop)");
				inAppSupported(true);
			}
		}
		else {
			myPrint("PurchaseManager.buyFullVersion() // Not ready");
		}
	}
	
	public void restoreFullVersion() {
	}
	private bool waitingForRestoreTransactions = false;
	/// <summary>
	/// The dots cycle ".", "..", "". The loop runs until waitingForRestoreTransactions is cleared
	/// by a restore or purchase result, or by OnDestroy.
	/// </summary>
	public IEnumerator restoreFullVersionWait () {
		//Espera hasta que compruebe realmente que no tiene la version full (con el mensaje de response)
		int iter = 0;
		while (waitingForRestoreTransactions) {
			iter = (iter+1) % 3;
			string points = string.Empty;
			for (int a=0;a<iter;a++) {
				points+=".";
			}
			StaticManager.gameManagerScript.showInfoPanel("Checking if you have already purchased\nthe full version. Wait a moment."+points, true);
			
			//Espera un segundo
			yield return new WaitForSeconds (1);
		}
	}
	
	/// <summary>
	/// simulateInAppNotSupported forces the unsupported path. When the store is supported,
	/// restoreLiteVersion is set first, so a restore that finds nothing leaves it true.
	/// </summary>
	public void inAppSupported (bool isSupported) {
		if (simulateInAppNotSupported) {
			isSupported = false;
		}
		
		//División de iOS y android
		if (isSupported) {
			if (!firstRestoreDone) {
				myPrint("PurchaseManager.inAppSupported(true) // First");
			}
			else {
				myPrint("PurchaseManager.inAppSupported(true)");
			}
			
			restoreLiteVersion = true; //Estoy tambien en restore
			
			//Si es android, el restore lo hago de aqui, en IOS no es necesario
			if (androidDevice) {
				IABAndroid.restoreTransactions();
			}
			else if (!iOSDevice) { //Desktop
				if (!firstRestoreDone) {
					myPrint("Simulo restoreSucceeded 1 (desktop)");
				}
				else {
					myPrint("Simulo restoreSucceeded 2 (desktop)");
				}
				
				// A purchase found during restore calls hasPurchased, which clears
				// restoreLiteVersion, so restoreSucceeded then skips launching a purchase.
				if (purchaseOnRestore) purchaseSucceeded (deviceProductId);
				
				if (restoreFail) {
					restoreFailed("forzado");
				}
				else {
					restoreSucceeded();
				}
			}
		}
		//Si no está soportado
		else {
			if (!firstRestoreDone) {
				firstRestoreDone = true;
				myPrint("PurchaseManager.inAppSupported(false) // First");
			}
			else {
				myPrint("PurchaseManager.inAppSupported(false)");
			}
			
			//Android: MarketBilling is not supported (the Android Market application on the device may be out of date). For Example.
			if (StaticManager.gameManagerScript.liteVersion) {
				readyForPurchase = true;
				
				if (androidDevice) {
					StaticManager.gameManagerScript.showInfoPanel("Your version of the Android Market is not\nable to restore or make inAppBilling.", true);
				}
				else {
					StaticManager.gameManagerScript.showInfoPanel("Your device's configuration doesn't\nallow to make payments.", true);
				}
			}
		}
	}
	/// <summary>
	/// On the first restore this only marks the store ready. Later, restoreLiteVersion still being
	/// true means nothing was restored, so a purchase starts.
	/// </summary>
	public void restoreSucceeded() {
		myPrint("PurchaseManager.restoreSucceeded() // Start");
		
		if (desktop || androidDevice) {
			// A full version whose restore found no purchase is switched back to lite.
			if (restoreLiteVersion && ! StaticManager.gameManagerScript.liteVersion) {
				//Si la versión actual no es full --> Pues debe serlo y comprueba si está comprado
				StaticManager.gameManagerScript.setLiteVersion();
				
				StaticManager.gameManagerScript.showInfoPanel("Your Full Version is not licensed.", true);
			}
			
			if (firstRestoreDone && restoreLiteVersion) {
				//Esto sirve cuando el restore USA apertura de activity o web, para que no salten dos prompts de comprar
				if (androidDevice) {
					myPrint("Lanzo compra (android) "+deviceProductId);
					
				    // Set before purchasing so hasPurchased shows "succeeded" instead of
				    // "restored" and loads Credits.
				    doingPayment = true;
					IABAndroid.purchaseProduct(deviceProductId);
				}
				else {
					doingPayment = true;
					myPrint("Simulo compra (desktop)");
					
					// purchaseResponse selects the simulated outcome.
					switch (purchaseResponse) {
					case PurchaseResponse.Succeeded:
						purchaseSucceeded(deviceProductId);
						break;
					case PurchaseResponse.Cancelled:
						purchaseCancelled(deviceProductId);
						break;
					default:
						purchaseFailed(deviceProductId);
						break;
					}
				}
			}
			else {
				//Desde aqui puedo preguntar...
				firstRestoreDone = true;
				readyForPurchase = true;
			}
		}
		else if (iOSDevice) {
			//Lanzo un while de un segundo hasta que se resuelva
			StartCoroutine (restoreWait());
		}
	}
	
	public IEnumerator restoreWait () {
		int iter = 0;
		// iOS polls once a second, for up to 30 s, until hasPurchased clears restoreLiteVersion.
		while (iter < 30) { //Como mucho espero 30 segundos
			if (!restoreLiteVersion) break;
			
			//Espera
			yield return new WaitForSeconds (1);
			iter++;
		}
		waitingForRestoreTransactions = false;
		firstRestoreDone = true;
	}
	
	public void restoreFailed(string error){
		myPrint("PurchaseManager.restoreFailed("+error+")");
		
		waitingForRestoreTransactions = false;
		
		firstRestoreDone = true;
		readyForPurchase = true;
		
		if (androidDevice) {
			StaticManager.gameManagerScript.showInfoPanel("The communication with the\nAndroid Market has failed.", true);
		}
		else {
			StaticManager.gameManagerScript.showInfoPanel("The communication with the store\nhas failed.", true);
		}
	}
	
	public void purchaseSucceeded (string productId) {
		purchaseSucceeded(productId, null);
	}
	public void purchaseSucceeded (string productId, string receipt) {
		myPrint("PurchaseManager.purchaseSucceeded() // Start");
		
		waitingForRestoreTransactions = false;
		readyForPurchase=true;

		// Only the configured product unlocks. On iOS this method never calls hasPurchased.
		if (productId.Equals(deviceProductId)) {
			
			if (desktop || androidDevice) {
				//Android tambien va a aqui
				hasPurchased();
			}
		}
	}
	
	public void purchaseCancelled (string productId) {
		readyForPurchase=true;
		doingPayment=false;
		//En iOS cualquier productID, en android el propio
		if (iOSDevice || productId.Equals(deviceProductId)) {
			StaticManager.gameManagerScript.showInfoPanel("Purchase cancelled", true);
		}
	}
	
	public void purchaseFailed (string productId) {
		readyForPurchase=true;
		doingPayment=false;
		if (iOSDevice || productId.Equals(deviceProductId)) {
			StaticManager.gameManagerScript.showInfoPanel("Purchase failed", true);
		}	
	}
	
	public void purchaseRefunded (string productId) {
		myPrint("Recibido refund para "+productId);
	}
	
	public void hasPurchased() {
		myPrint("PurchaseManager.hasPurchased() // Start");
		
		//No necesito restaurar más
		restoreLiteVersion = false;

		//Default... mensaje de confirmacion depende del doingPayment
		bool hideConfirmation = false;
		
		// An already full version shows nothing, so a repeated purchaseSucceeded during restore
		// doesn't show a second message.
		if (StaticManager.gameManagerScript.liteVersion) { //Imp para Android la primera vez y restore, porque repite purchaseSucceded (versión lite!!!)
			if (doingPayment) {
				hideConfirmation = true;
				StaticManager.gameManagerScript.showInfoPanel("Purchase succeeded. Thank you!", true); 
			}
			else {
				StaticManager.gameManagerScript.showInfoPanel("Purchase restored. Thank you!", true);
			}
		}
		
		//Se activa la version full en game manager
		StaticManager.gameManagerScript.setFullVersion();
		doingPayment=false;
		
		// Credits loads after a live payment, and always on iOS.
		if (hideConfirmation || iOSDevice) {
			hideConfirmation = false;
			Application.LoadLevel("Credits");
		}
	}
}
