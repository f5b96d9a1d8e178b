/*
 * Internal two-argument delegate with contravariant inputs and covariant result.
 */
namespace Salar.Bois
{
    delegate TResult Function<in T1, in T2, out TResult>(T1 arg1, T2 arg2);
}
