// Replaces the maker's ScapCommon module (not in this repository): the SCAP calculation service.
using System.Threading.Tasks;

namespace IxbeRio.ScapCommon.Scap;

/// <summary>
/// Runs SCAP calculations for inputs of type <typeparamref name="TScapIn"/>.
/// </summary>
public interface IScapManager<TScapIn>
{
    /// <summary>
    /// Runs the SCAP program for <paramref name="inputs"/> (one type pair) and returns one output per
    /// input, in input order.
    /// </summary>
    Task<TScapOut[]> CalculateAsync<TScapOut>(params TScapIn[] inputs) where TScapOut : class, new();
}
