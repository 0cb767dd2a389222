/*
 * Declares the contracts for handing out the two Entity Framework contexts and releasing them.
 */
using System;

namespace JALNETRA.Data.Infrastructure
{
    public interface IDatabaseFactory : IDisposable
    {
        JALNETRAEntities Get();
        JALNETRALobEntities GetLob();
    }

    public interface IDatabase<T>
    {
        T Get();
        void Dispose();
    }
}
