/*
 * Supplies fixed lists of display strings for selection lists through one lazily created instance.
 * Every list property builds a new ObservableCollection on each read, so changing a returned list
 * has no effect on later reads. The three job charge lists read the "isFreemium" value from
 * AppContext3 under Blazor or from the AppContext2 session otherwise. They return a shortened list
 * when isFreemium is true and isPartialFreemium is not, and the full list in every other case.
 */
using System;
using System.Net.Sockets;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using mibetix.shared.Helpers;
using System.Text;

namespace mibetix.Tools
{
    public class StaticCollections
    {
        private static StaticCollections _instance;

        private StaticCollections()
        {

        }

        public static StaticCollections Instance
        {
            get
            {
                // Created on the first read and reused after that; the class holds no instance
                // state, so every list comes straight from its property body.
                return _instance ?? (_instance = new StaticCollections());
            }
        }

        public ObservableCollection<string> ContractPeriodItems
        {
            get
            {

                return new ObservableCollection<string>() { "Yearly", "Monthly",
                                                                                "Weekly",
                                                                                "Daily",
                                                                                "Hourly" };
            }
        }

        public ObservableCollection<string> TypeOfBillItems
        {
            get
            {

                return new ObservableCollection<string>() { "Customer", "Site", "OEM" };
            }
        }


        public ObservableCollection<string> MonthsCal
        {
            get
            {
                // The twelve month names are in calendar order, so index 0 is January and a
                // DateTime.Month value needs 1 subtracted to index this list.
                return new ObservableCollection<string>() {"January", "February", "March", "April", "May", "June","July","August",
                                                        "September", "October","November","December" };
            }
        }



        //0 - manual entry;
        //1-by customer
        //2 - by Job Site
        //3 - by user

        public ObservableCollection<string> JobTypeOfChargeCostItems
        {
            // The branch choice depends on the two flags and not on the list size.
            get
            {
                // TryGetValue assigns its out parameter, so this 500-byte array is replaced and
                // its size has no effect.
                byte[] val = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue(key: "isFreemium", out val);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue(key: "isFreemium", out val);
                }

                // The bytes are decoded as UTF-8 and parsed by Convert.ToBoolean, which accepts
                // "True" or "False" in any case with surrounding white space and throws
                // FormatException for any other text; a null array makes GetString throw.
                bool? isFreemium = Convert.ToBoolean(UTF8Encoding.UTF8.GetString(val));

                byte[] valx = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue(key: "isFreemium", out valx);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue(key: "isFreemium", out valx);
                }

                bool? isPartialFreemium = Convert.ToBoolean(UTF8Encoding.UTF8.GetString(valx));

                // The shortened four-item list is returned only when isPartialFreemium is not true
                // and isFreemium is true.
                if (isPartialFreemium != true)
                {
                    if (isFreemium == true)
                    {
                        return new ObservableCollection<string>()
                        {"Manual", "Customer", "Site", "User"};
                    }
                }

                // The full list adds Contract as a fifth entry.
                return new ObservableCollection<string>()
                {"Manual", "Customer", "Site", "User", "Contract"};
            }
        }

        //0 - manual entry;
        //1-by customer
        //2 - by Job Site
        //3 - by user
        //4 - by Contract
        public ObservableCollection<string> JobTypeOfChargeRatesItems
        {
            // Same flag reading and branch rule as JobTypeOfChargeCostItems.
            get
            {
                byte[] val = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue(key: "isFreemium", out val);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue(key: "isFreemium", out val);
                }

                bool? isFreemium = Convert.ToBoolean(UTF8Encoding.UTF8.GetString(val));

                byte[] valx = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue(key: "isFreemium", out valx);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue(key: "isFreemium", out valx);
                }

                bool? isPartialFreemium = Convert.ToBoolean(UTF8Encoding.UTF8.GetString(valx));

                if (isPartialFreemium != true)
                {
                    if (isFreemium == true)
                    {
                        return new ObservableCollection<string>()
                        {"Manual", "Customer", "Site", "User"};
                    }
                }

                // The full list here has six entries, with Inheritance after Contract.
                return new ObservableCollection<string>()
                {"Manual", "Customer", "Site", "User", "Contract", "Inheritance"};
            }
        }

        public ObservableCollection<string> JobTypeOfChargeRatesItems2
        {
            // Matches JobTypeOfChargeCostItems in both branches: the full list stops at Contract,
            // five entries, without Inheritance.
            get
            {
                byte[] val = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue(key: "isFreemium", out val);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue(key: "isFreemium", out val);
                }

                bool? isFreemium = Convert.ToBoolean(UTF8Encoding.UTF8.GetString(val));

                byte[] valx = new byte[500];
                if (AppContext3.isBlazor)
                {
                    AppContext3.Current.TryGetValue(key: "isFreemium", out valx);
                }
                else
                {
                    AppContext2.Current.Session.TryGetValue(key: "isFreemium", out valx);
                }

                bool? isPartialFreemium = Convert.ToBoolean(UTF8Encoding.UTF8.GetString(valx));

                if (isPartialFreemium != true)
                {
                    if (isFreemium == true)
                    {
                        return new ObservableCollection<string>()
                        {"Manual", "Customer", "Site", "User"};
                    }
                }

                return new ObservableCollection<string>()
                {"Manual", "Customer", "Site", "User", "Contract"};
            }
        }


        public ObservableCollection<string> ServiceIntervalConstants
        {
            get
            {

                return new ObservableCollection<string>() { "Date and Time", "Numeric Tracked Fields", "Either" };
            }
        }
        /// <summary>
        /// Holds the same two country names as FormSizeResolver's list but as a separate array, so
        /// a change to one leaves the other as it was.
        /// </summary>
        public static string[] A4SizeCountries= new[]{"Australia", "United Kingdom"};

    }
}
