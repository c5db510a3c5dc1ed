using System;
using IxbeRio.ScapBoeing.Takeoff;

namespace IxbeRio.ScapBoeing.Repositories;

/// <summary>
/// In-memory repository of <see cref="Conf"/>.
/// </summary>
public class ConfRepository : AircraftTypeRepositoryBase<Conf>, IConfRepository
{
    public ConfRepository(IServiceProvider serviceProvider) : base(serviceProvider)
    {
    }
}
