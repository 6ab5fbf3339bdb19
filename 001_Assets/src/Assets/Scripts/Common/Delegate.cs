	/// <summary>
	/// Shared delegate signatures at global scope: void callbacks that take zero to three generic
	/// arguments, told apart by arity, plus fixed-type variants for a string, ints, a float, a
	/// bool, pay info and a transform.
	/// </summary>
	public delegate void DelegateString(string str);

	public delegate void Callback();
	
	public delegate void Callback<T>(T Obj);
	
	public delegate void Callback<T, V>(T Obj, V Obj1);
	
	public delegate void Callback<T, V,U>(T Obj, V Obj1, U Obj2);
	
	public delegate void DelegateInt(int a);
	
	public delegate void DelegateInt2(int a, int b);
	
	public delegate void DelegateFloat(float t);
	
	public delegate void DelegateVoid();

	public delegate void DelegateBool(bool value);

	public delegate void DelegatePay(ZenPayInfo payInfo);

	public delegate void DelegateTrans(UnityEngine.Transform trans);
