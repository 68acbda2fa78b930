/*
 * Marks a class or struct; Inherited = false keeps it off subclasses.
 */
using System;

namespace GameDevWare.Serialization
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false)]
	public class GenerateTypeSerializerAttribute : Attribute
	{
	}
}
