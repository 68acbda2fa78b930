// Stand-in for GameDevWare.Serialization's MsgPack reader (the client's MessagePack library for Unity).
// Hands on to the MessagePack package: its contractless resolver fills the *DataPack classes'
// public fields from a map's string keys, which name those fields.
using System;
using System.IO;
using MessagePack;
using MessagePack.Resolvers;

namespace GameDevWare.Serialization
{
	public static class MsgPack
	{
		static readonly MessagePackSerializerOptions options = ContractlessStandardResolver.Options;

		public static T Deserialize<T>(Stream stream)
		{
			return MessagePackSerializer.Deserialize<T>(stream, options);
		}

		public static object Deserialize(Type type, Stream stream)
		{
			return MessagePackSerializer.Deserialize(type, stream, options);
		}
	}
}
