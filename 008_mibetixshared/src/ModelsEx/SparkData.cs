/*
 * Holds twelve numbered readings, each a string name with two double values called Now and Last,
 * plus one TimeStamp, as a data-contract object for serialization. Each public property wraps a
 * private field of the same name in lower camel case. Every setter stores the value only when it
 * differs from the one already held. No setter raises an event, validates input or touches another
 * reading, so properties can be set in any order and a partly filled instance is still a usable
 * object.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsEx
{
    /// <summary>
    /// With both attributes the type can go through two kinds of serializer: a data-contract
    /// serializer writes only the [DataMember] properties, while field-based serialization writes
    /// the private fields below. Both carry the same values, because each property reads and writes
    /// exactly one field.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SparkData
    {        

        /// <summary>
        /// Name of reading 1. It starts as null, since the field has no initializer and the
        /// constructor sets nothing.
        /// </summary>
        [DataMember]
        public string Data1Name
        {
            get { return data1Name; }
            set
            {
                // The string != operator compares content, not references, so assigning an equal
                // string from another instance keeps the instance already stored. Assigning null
                // to a null field does nothing, and any non-null value replaces null. The check
                // has no effect beyond skipping the write, since nothing else happens in the
                // branch.
                if (data1Name != value)
                {
                    data1Name = value;
                }
            }
        }

        /// <summary>
        /// Now value of reading 1. It defaults to 0 until set, so a stored 0 cannot be told apart
        /// from an unset value.
        /// </summary>
        [DataMember]
        public double Data1Now
        {
            get { return data1Now; }
            set
            {
                // Double comparison has two edge cases. NaN != NaN is true, so a NaN is always
                // written. 0.0 == -0.0, so setting -0.0 over a stored 0.0, or the reverse, keeps
                // the old sign. Any other value, infinities included, is stored only when it
                // differs.
                if (data1Now != value)
                {
                    data1Now = value;
                }
            }
        }

        /// <summary>
        /// Last value of reading 1. Nothing in the class derives it from Data1Now or copies Now
        /// into Last, so callers set both themselves.
        /// </summary>
        [DataMember]
        public double Data1Last
        {
            get { return data1Last; }
            set
            {
                if (data1Last != value)
                {
                    data1Last = value;
                }
            }
        }


        /// <summary>
        /// Readings 2 to 12 repeat reading 1 exactly: a Name, a Now and a Last, each with the same
        /// compare-then-store setter and the same defaults of null and 0.
        /// </summary>
        [DataMember]
        public string Data2Name
        {
            get { return data2Name; }
            set
            {
                if (data2Name != value)
                {
                    data2Name = value;
                }
            }
        }

        [DataMember]
        public double Data2Now
        {
            get { return data2Now; }
            set
            {
                if (data2Now != value)
                {
                    data2Now = value;
                }
            }
        }

        [DataMember]
        public double Data2Last
        {
            get { return data2Last; }
            set
            {
                if (data2Last != value)
                {
                    data2Last = value;
                }
            }
        }


        [DataMember]
        public string Data3Name
        {
            get { return data3Name; }
            set
            {
                if (data3Name != value)
                {
                    data3Name = value;
                }
            }
        }

        [DataMember]
        public double Data3Now
        {
            get { return data3Now; }
            set
            {
                if (data3Now != value)
                {
                    data3Now = value;
                }
            }
        }

        [DataMember]
        public double Data3Last
        {
            get { return data3Last; }
            set
            {
                if (data3Last != value)
                {
                    data3Last = value;
                }
            }
        }

        [DataMember]
        public string Data4Name
        {
            get { return data4Name; }
            set
            {
                if (data4Name != value)
                {
                    data4Name = value;
                }
            }
        }

        [DataMember]
        public double Data4Now
        {
            get { return data4Now; }
            set
            {
                if (data4Now != value)
                {
                    data4Now = value;
                }
            }
        }

        [DataMember]
        public double Data4Last
        {
            get { return data4Last; }
            set
            {
                if (data4Last != value)
                {
                    data4Last = value;
                }
            }
        }


        [DataMember]
        public string Data5Name
        {
            get { return data5Name; }
            set
            {
                if (data5Name != value)
                {
                    data5Name = value;
                }
            }
        }

        [DataMember]
        public double Data5Now
        {
            get { return data5Now; }
            set
            {
                if (data5Now != value)
                {
                    data5Now = value;
                }
            }
        }

        [DataMember]
        public double Data5Last
        {
            get { return data5Last; }
            set
            {
                if (data5Last != value)
                {
                    data5Last = value;
                }
            }
        }

        [DataMember]
        public string Data6Name
        {
            get { return data6Name; }
            set
            {
                if (data6Name != value)
                {
                    data6Name = value;
                }
            }
        }

        [DataMember]
        public double Data6Now
        {
            get { return data6Now; }
            set
            {
                if (data6Now != value)
                {
                    data6Now = value;
                }
            }
        }

        [DataMember]
        public double Data6Last
        {
            get { return data6Last; }
            set
            {
                if (data6Last != value)
                {
                    data6Last = value;
                }
            }
        }


        [DataMember]
        public string Data7Name
        {
            get { return data7Name; }
            set
            {
                if (data7Name != value)
                {
                    data7Name = value;
                }
            }
        }

        [DataMember]
        public double Data7Now
        {
            get { return data7Now; }
            set
            {
                if (data7Now != value)
                {
                    data7Now = value;
                }
            }
        }

        [DataMember]
        public double Data7Last
        {
            get { return data7Last; }
            set
            {
                if (data7Last != value)
                {
                    data7Last = value;
                }
            }
        }


        [DataMember]
        public string Data8Name
        {
            get { return data8Name; }
            set
            {
                if (data8Name != value)
                {
                    data8Name = value;
                }
            }
        }

        [DataMember]
        public double Data8Now
        {
            get { return data8Now; }
            set
            {
                if (data8Now != value)
                {
                    data8Now = value;
                }
            }
        }

        [DataMember]
        public double Data8Last
        {
            get { return data8Last; }
            set
            {
                if (data8Last != value)
                {
                    data8Last = value;
                }
            }
        }


        [DataMember]
        public string Data9Name
        {
            get { return data9Name; }
            set
            {
                if (data9Name != value)
                {
                    data9Name = value;
                }
            }
        }

        [DataMember]
        public double Data9Now
        {
            get { return data9Now; }
            set
            {
                if (data9Now != value)
                {
                    data9Now = value;
                }
            }
        }

        [DataMember]
        public double Data9Last
        {
            get { return data9Last; }
            set
            {
                if (data9Last != value)
                {
                    data9Last = value;
                }
            }
        }


        [DataMember]
        public string Data10Name
        {
            get { return data10Name; }
            set
            {
                if (data10Name != value)
                {
                    data10Name = value;
                }
            }
        }

        [DataMember]
        public double Data10Now
        {
            get { return data10Now; }
            set
            {
                if (data10Now != value)
                {
                    data10Now = value;
                }
            }
        }

        [DataMember]
        public double Data10Last
        {
            get { return data10Last; }
            set
            {
                if (data10Last != value)
                {
                    data10Last = value;
                }
            }
        }



        /// <summary>
        /// Nothing enumerates the readings. A thirteenth reading would need its own trio of
        /// [DataMember] properties and matching private fields.
        /// </summary>
        [DataMember]
        public string Data11Name
        {
            get { return data11Name; }
            set
            {
                if (data11Name != value)
                {
                    data11Name = value;
                }
            }
        }

        [DataMember]
        public double Data11Now
        {
            get { return data11Now; }
            set
            {
                if (data11Now != value)
                {
                    data11Now = value;
                }
            }
        }

        [DataMember]
        public double Data11Last
        {
            get { return data11Last; }
            set
            {
                if (data11Last != value)
                {
                    data11Last = value;
                }
            }
        }


        [DataMember]
        public string Data12Name
        {
            get { return data12Name; }
            set
            {
                if (data12Name != value)
                {
                    data12Name = value;
                }
            }
        }

        [DataMember]
        public double Data12Now
        {
            get { return data12Now; }
            set
            {
                if (data12Now != value)
                {
                    data12Now = value;
                }
            }
        }

        [DataMember]
        public double Data12Last
        {
            get { return data12Last; }
            set
            {
                if (data12Last != value)
                {
                    data12Last = value;
                }
            }
        }


        /// <summary>
        /// One TimeStamp covers the whole object, not each reading. Unset, it is default(DateTime),
        /// the zero-tick value equal to DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. A value with the same
                // ticks but a different Kind, such as UTC against Local, is therefore skipped, and
                // the stored Kind stays.
                if (timeStamp != value)
                {
                    timeStamp = value;
                }
            }
        }

        /// <summary>
        /// Leaves every field at its default: null names, zero values and the zero-tick TimeStamp.
        /// No field has an initializer, so an object created without running this constructor ends
        /// up in the same state.
        /// </summary>
        public SparkData()
        {

        }

        #region PRIVATE_FIELDS

        /// <summary>
        /// These backing fields are not marked [DataMember], so a data-contract serializer reaches
        /// them only through the properties above.
        /// </summary>
        DateTime timeStamp;

        /// <summary>
        /// Each reading keeps its three fields together in name, Now, Last order, matching the
        /// property order above.
        /// </summary>
        string data1Name;
        double data1Now;
        double data1Last;

        string data2Name;
        double data2Now;
        double data2Last;

        string data3Name;
        double data3Now;
        double data3Last;

        string data4Name;
        double data4Now;
        double data4Last;

        string data5Name;
        double data5Now;
        double data5Last;

        string data6Name;
        double data6Now;
        double data6Last;

        string data7Name;
        double data7Now;
        double data7Last;

        string data8Name;
        double data8Now;
        double data8Last;

        string data9Name;
        double data9Now;
        double data9Last;

        string data10Name;
        double data10Now;
        double data10Last;

        string data11Name;
        double data11Now;
        double data11Last;

        string data12Name;
        double data12Now;
        double data12Last;


        #endregion
    }

}
