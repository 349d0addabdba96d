/*
 * Serializable container that pairs an array of SparkData items with twelve separate name strings,
 * each exposed as a data-contract member. Every property just stores and returns its private
 * field; no member raises events or validates input. Nothing checks the number of entries in Data
 * against the names. The parameterless constructor leaves everything null, while the array
 * constructor sets Data directly.
 */
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// DataContract limits data-contract serialization to the members marked DataMember, which here
    /// are all thirteen properties. Their member names become the serialized names, so renaming a
    /// property changes the serialized form. Serializable separately enables field-based
    /// serializers, which see the private field names instead.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SparekDataCollection
    {
        /// <summary>
        /// Holds the array reference handed to Data or the constructor, not a copy, so changes the
        /// caller makes to that array show through here.
        /// </summary>
        private SparkData[] files;
        private string data1Name, data2Name, data3Name, data4Name, data5Name, data6Name, data7Name, data8Name, data9Name, data10Name, data11Name, data12Name;
        [DataMember]
        public string Data1Name
        {
            get
            {
                return data1Name;
            }
            set
            {
                // String inequality compares content, so an equal value leaves the field as it is,
                // and a different one, including null, replaces it.
                if (data1Name != value)
                {
                    data1Name = value;
                }
            }
        }
        [DataMember]
        public string Data2Name
        {
            get
            {
                return data2Name;
            }
            set
            {
                if (data2Name != value)
                {
                    data2Name = value;
                }
            }
        }
        [DataMember]
        public string Data3Name
        {
            get
            {
                return data3Name;
            }
            set
            {
                if (data3Name != value)
                {
                    data3Name = value;
                }
            }
        }
        [DataMember]
        public string Data4Name
        {
            get
            {
                return data4Name;
            }
            set
            {
                if (data4Name != value)
                {
                    data4Name = value;
                }
            }
        }
        [DataMember]
        public string Data5Name
        {
            get
            {
                return data5Name;
            }
            set
            {
                if (data5Name != value)
                {
                    data5Name = value;
                }
            }
        }
        [DataMember]
        public string Data6Name
        {
            get
            {
                return data6Name;
            }
            set
            {
                if (data6Name != value)
                {
                    data6Name = value;
                }
            }
        }
        [DataMember]
        public string Data7Name
        {
            get
            {
                return data7Name;
            }
            set
            {
                if (data7Name != value)
                {
                    data7Name = value;
                }
            }
        }
        [DataMember]
        public string Data8Name
        {
            get
            {
                return data8Name;
            }
            set
            {
                if (data8Name != value)
                {
                    data8Name = value;
                }
            }
        }

        [DataMember]
        public string Data9Name
        {
            get
            {
                return data9Name;
            }
            set
            {
                if (data9Name != value)
                {
                    data9Name = value;
                }
            }
        }

        [DataMember]
        public string Data10Name
        {
            get
            {
                return data10Name;
            }
            set
            {
                if (data10Name != value)
                {
                    data10Name = value;
                }
            }
        }
        [DataMember]
        public string Data11Name
        {
            get
            {
                return data11Name;
            }
            set
            {
                if (data11Name != value)
                {
                    data11Name = value;
                }
            }
        }
        [DataMember]
        public string Data12Name
        {
            get
            {
                return data12Name;
            }
            set
            {
                if (data12Name != value)
                {
                    data12Name = value;
                }
            }
        }
        /// <summary>
        /// The getter returns the stored array itself, so callers can change its elements in place;
        /// null is accepted and returned as is.
        /// </summary>
        [DataMember]
        public SparkData[] Data
        {
            get
            {
                return files;
            }
            set
            {
                files = value;
            }
        }

        public SparekDataCollection()
        {
        }

        /// <summary>
        /// Goes through the Data setter, so the passed array is stored by reference and a null
        /// argument leaves Data null.
        /// </summary>
        public SparekDataCollection(SparkData[] files)
        {
            Data = files;
        }
    }
}
