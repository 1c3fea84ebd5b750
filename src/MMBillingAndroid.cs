using UnityEngine;

/// <summary>
/// Carrier billing. Pay asks the billing service; its answer goes to the screen that asked, as the
/// message PaySuccess or PayFail sent to the objects of the scene.
/// </summary>
public class MMBillingAndroid
{
	public static int shopChoose;	//商店
	public static int mmindex;		//礼包序号

	private static MMBillingAndroid _instance;

	public static MMBillingAndroid Instance
	{
		get
		{
			if( _instance == null )
			{
				_instance = new MMBillingAndroid();
			}
			return _instance;
		}
	}

	public void Pay( int code )
	{
		BillingService.Pay( shopChoose + "-" + code, OnAnswer );
	}

	private void OnAnswer( bool paid )
	{
		string message = paid ? "PaySuccess" : "PayFail";
		foreach( GameObject go in Object.FindObjectsOfType( typeof( GameObject ) ) )
		{
			go.SendMessage( message, SendMessageOptions.DontRequireReceiver );
		}
	}
}
