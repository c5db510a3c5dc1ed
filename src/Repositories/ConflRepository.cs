using System;
using IxbeRio.ScapBoeing.Landing;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="Confl"/>.
/// </summary>
public class ConflRepository : AircraftTypeRepositoryBase<Confl>, IConflRepository
{
    public ConflRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }
}
