using UnityEngine;

// Nullablity of type object 구현 - To check null-ability
public class Nullable:object {
	/// <summary>
	/// Lets an instance be tested directly in an if; null converts to false.
	/// </summary>
	public static implicit operator bool( Nullable o ) {
		return o != null;
	}
}
