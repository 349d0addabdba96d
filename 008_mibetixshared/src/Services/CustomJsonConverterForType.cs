/*
 * Lets System.Text.Json write a Type as its assembly-qualified name string and read that string
 * back into a Type through Type.GetType, so type references survive a JSON round trip.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace mibetix.shared.Services
{
    public class CustomJsonConverterForType : System.Text.Json.Serialization.JsonConverter<Type>
    {
   
        public override Type Read(ref Utf8JsonReader reader,
                                  Type typeToConvert,
                                  JsonSerializerOptions options)
        { 
            // Type.GetType(string) returns null when the name cannot be resolved, so an unknown
            // type name reads back as a null Type instead of failing.
            return Type.GetType(reader.GetString());
        }

        public override void Write(Utf8JsonWriter writer,
                                   Type value,
                                   JsonSerializerOptions options)
        {
            var typeVal = value.AssemblyQualifiedName;

            writer.WriteStringValue(typeVal);
        }
    }
}
