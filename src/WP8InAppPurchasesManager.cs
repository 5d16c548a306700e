/*
 * WP8_Result holds a success flag, with IsFailed as its negation; WP8_InAppsInitResult always
 * reports success and reads products from WP8InAppPurchasesManager.instance on each access.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;


public class WP8_InAppsInitResult : WP8_Result {
	public WP8_InAppsInitResult():base (true){
		
	}
	
	public List<WP8ProductTemplate> products {
		get {
			return WP8InAppPurchasesManager.instance.products;
		}
	}
}

public class WP8_Result {
	
	protected bool  _IsSucceeded = true;
	
	public WP8_Result(bool IsResultSucceeded) {
		_IsSucceeded = IsResultSucceeded;
	}
	
	public bool IsSucceeded {
		get {
			return _IsSucceeded;
		}
	}
	
	public bool IsFailed {
		get {
			return !_IsSucceeded;
		}
	}
}
