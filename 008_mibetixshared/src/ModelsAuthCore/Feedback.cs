/*
 * Holds one company's feedback text, pros, cons and a nullable numeric Rate; no range for Rate is
 * enforced here.
 */
namespace mibetix.shared.ModelsAuthCore
{
    public class Feedback
    {
        public string Feedback1 { get; set; } = null!;
        public string Pros { get; set; } = null!;
        public string Cons { get; set; } = null!;
        public double? Rate { get; set; }
        public long CompanyID { get; set; }
        public long FeedbackID { get; set; }

        public virtual Companies Company { get; set; } = null!;
    }
}
