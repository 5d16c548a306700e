/*
 * UM_BaseResult exposes a success flag that defaults to true; WP8PurchseResponce stores the passed
 * string as receipt on a SUCCSESS code and as error on any other code, leaving the other one null.
 */
using UnionAssets.FLE;

public class UM_BaseResult  {
	protected bool  _IsSucceeded = true;

	public UM_BaseResult() {
	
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

public class WP8PurchseResponce {
	
	private WP8PurchaseCodes _code;
	private string _error;
	private string _receipt;


	public string productId;


	public WP8PurchseResponce(WP8PurchaseCodes c, string val) {
		_code = c;
		if(IsSuccses) {
			_receipt = val;
		} else {
			_error = val;
		}
	}


	public bool IsSuccses {
		get {
			if(_code == WP8PurchaseCodes.SUCCSESS) {
				return true;
			} else {
				return false;
			}
		}
	}

	public string receipt {
		get {
			return _receipt;
		}
	}

	public string error {
		get {
			return _error;
		}
	}
}
