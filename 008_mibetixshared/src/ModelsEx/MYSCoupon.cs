/*
 * Carries a coupon's code, name and description as a serializable data contract; the
 * three-argument constructor fills all three, while the empty one leaves them null.
 */
using System;
using System.Runtime.Serialization;

namespace mibetix.shared.ModelsEx
{
    [Serializable]
    [DataContract]
    public class MYSCoupon
    {
        [DataMember]
        public string CouponCode { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string HostedDescription { get; set; }
        public MYSCoupon()
        {

        }
        public MYSCoupon(string couponCode, string name, string description)
        {
            CouponCode = couponCode;
            Name = name;
            HostedDescription= description;
        }
    }
}
