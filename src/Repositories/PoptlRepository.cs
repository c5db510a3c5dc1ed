using System;
using IxbeRio.ScapBoeing.Landing;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="Poptl"/>.
/// </summary>
public class PoptlRepository : AircraftTypeRepositoryBase<Poptl>, IPoptlRepository
{
    public PoptlRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }
}
