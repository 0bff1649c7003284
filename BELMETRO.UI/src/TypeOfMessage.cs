/*
 * Three message outcomes; Success comes first and so is the default value.
 */
namespace BELMETRO.UI
{
    public enum TypeOfMessage
    {
        Success,
        Warning,
        Error
    }
}
