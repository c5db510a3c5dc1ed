using System;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="Popt"/>.
/// </summary>
public class PoptRepository : AircraftTypeRepositoryBase<Popt>, IPoptRepository
{
    public PoptRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }
}
