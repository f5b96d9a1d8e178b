/*
 * Internal enum for member kinds: whole object, property or field.
 */
namespace Salar.Bois
{
    enum EnBoisMemberType
    {
        Object,
        Property,
        Field
    }
}
