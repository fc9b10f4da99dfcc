using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml;

namespace com.ms
{
	/// <summary>
	/// Reads and writes the licence parameters: attributes and elements are matched by name to the
	/// public properties of the object, RSA key elements to its key providers, and the key byte
	/// arrays are written as Base64 elements. Container elements are entered, unknown ones skipped.
	/// </summary>
	internal static class XmlHelper
	{
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly string[] Containers =
		{
			"AuthenticatedLicenseParameters", "EncryptedLicenseParameters", "Production", "AuthenticationServer", "Authentication"
		};

		public static void ReadAttribute(object target, XmlReader reader)
		{
			SetProperty(target, reader.Name, reader.Value);
		}

		public static void ReadAttributes(object target, XmlReader reader)
		{
			if (reader.MoveToFirstAttribute())
			{
				do
				{
					ReadAttribute(target, reader);
				} while (reader.MoveToNextAttribute());
				reader.MoveToElement();
			}
		}

		/// <summary>
		/// Handles the element the reader stands on and always moves the reader on.
		/// </summary>
		public static void ReadElement(object target, XmlReader reader)
		{
			if (reader.NodeType != XmlNodeType.Element)
			{
				reader.Read();
				return;
			}
			string name = reader.LocalName;
			if (name == "RSAKeyValue" || name == "ServerRSAKeyValue")
			{
				string xml = reader.ReadOuterXml();
				if (name == "ServerRSAKeyValue")
					xml = xml.Replace("ServerRSAKeyValue", "RSAKeyValue");
				SetKeyProvider(target, name == "RSAKeyValue" ? "mRSAProvider" : "mServerRSAProvider", xml);
			}
			else if (name == "ProductKey" || name == "AuthenticationKey")
			{
				PropertyInfo property = target.GetType().GetProperty(name, AnyInstance);
				string text = reader.ReadElementContentAsString();
				if (property != null && text.Trim().Length > 0)
					property.SetValue(target, Convert.FromBase64String(text.Trim()), null);
			}
			else if (Array.IndexOf(Containers, name) >= 0)
			{
				bool withAttributes = reader.HasAttributes;
				if (withAttributes)
					ReadAttributes(target, reader);
				reader.Read();
			}
			else if (target.GetType().GetProperty(name) != null && !reader.IsEmptyElement)
			{
				SetProperty(target, name, reader.ReadElementContentAsString());
			}
			else
			{
				reader.Skip();
			}
		}

		public static void WriteAttribute(object target, XmlWriter writer)
		{
			foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (!property.CanWrite || !property.CanRead || !IsSimple(property.PropertyType))
					continue;
				object value = property.GetValue(target, null);
				if (value != null)
					writer.WriteAttributeString(property.Name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		public static void WriteElement(object target, XmlWriter writer)
		{
			RSACryptoServiceProvider rsa = FindField(target, "mRSAProvider")?.GetValue(target) as RSACryptoServiceProvider;
			if (rsa != null)
				writer.WriteRaw(rsa.ToXmlString(false));
		}

		public static void WriteCharArray(object target, XmlWriter writer, string path, byte[] data)
		{
			if (data == null)
				return;
			writer.WriteElementString(path.Substring(path.LastIndexOf('/') + 1), Convert.ToBase64String(data));
		}

		/// <summary>
		/// Moves the reader to the first start element with the name; false when there is none.
		/// </summary>
		public static bool MoveToStartElement(XmlReader reader, string name, string ns)
		{
			while (!reader.EOF)
			{
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == name)
					return true;
				reader.Read();
			}
			return false;
		}

		static bool IsSimple(Type type)
		{
			return type == typeof(string) || type.IsPrimitive || type.IsEnum;
		}

		static void SetProperty(object target, string name, string text)
		{
			PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (property == null || !property.CanWrite || !IsSimple(property.PropertyType))
				return;
			TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
			property.SetValue(target, converter.ConvertFromInvariantString(text.Trim()), null);
		}

		static FieldInfo FindField(object target, string fieldName)
		{
			FieldInfo field = null;
			for (Type type = target.GetType(); type != null && field == null; type = type.BaseType)
				field = type.GetField(fieldName, AnyInstance | BindingFlags.DeclaredOnly);
			return field;
		}

		static void SetKeyProvider(object target, string fieldName, string xml)
		{
			FieldInfo field = FindField(target, fieldName);
			if (field == null)
				return;
			RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
			rsa.FromXmlString(xml);
			field.SetValue(target, rsa);
		}
	}
}
