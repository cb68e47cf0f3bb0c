using System;

namespace RalneRia.MovieTexture
{
	/// <summary>
	/// The Java object on the device, handed in by the component's subclass. Calls are made by
	/// method name, as on a Java object.
	/// </summary>
	public interface IJavaObject
	{
		void Call(String methodName_, params object[] args_);
		T Call<T>(String methodName_, params object[] args_);
	}
}
