/*
 * Declares an attribute holding one Type, set through its constructor and read-only from outside
 * the class.
 */
using System;
using Newtonsoft.Json.Linq;

namespace VelteVik.Data.Storage.Model
{
    public class JsonSubmittedTransactionConverterAttribute : Attribute
    {
        public Type ConverterType { get; private set; }
        public JsonSubmittedTransactionConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }
    }
}
