using System.Collections;

/// <summary>
/// Hashtable seriableze and deserializable operations
/// </summary>
public interface IHashtableSerializer{
	/// <summary>
	/// This single read-write property is the whole contract for both serialisation directions.
	/// </summary>
	Hashtable Serialization{
		get; 
		set;
	}
}
