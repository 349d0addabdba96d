/*
 * Declares the two registration email kinds that Registration's emailType selects.
 */
namespace mibetix.EmailTemplatesMethods
{
    public enum EmailerTypesReg
    {
        Signup,
        SubSignup,
    }
}
