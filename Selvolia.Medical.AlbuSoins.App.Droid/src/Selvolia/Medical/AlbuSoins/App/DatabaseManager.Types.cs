using System;
using Selvolia.Data.Entity;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using SQLite;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The kinds of vital sign and of care act, the built-in ones added when their table is made.
    /// </summary>
    public partial class DatabaseManager
    {
        /// <summary>
        /// The built-in blood pressure, the one vital sign measured with two values.
        /// </summary>
        public static readonly Guid TensionArterielleId = new Guid("00000000-0000-0000-0001-000000000003");

        private void CreateTypeTables()
        {
            // Same ids on every device, marked Synced so they are never sent to the server.
            if (CreateTable<Constante>() == CreateTableResult.Created)
            {
                InsertAll(new[]
                {
                    NewConstante(1, "Température", "°C", "ic_constante_temperature"),
                    NewConstante(2, "Pouls", "bpm", "ic_constante_pouls"),
                    NewConstante(3, "Tension artérielle", "mmHg", "ic_constante_tension"),
                    NewConstante(4, "Poids", "kg", "ic_constante_poids"),
                    NewConstante(5, "Glycémie", "g/L", "ic_constante_glycemie"),
                    NewConstante(6, "Saturation en oxygène", "%", "ic_constante_saturation")
                });
            }
            if (CreateTable<TypeSoin>() == CreateTableResult.Created)
            {
                foreach (string nom in new[] { "Injection", "Pansement", "Perfusion", "Prise de sang", "Toilette" })
                {
                    Insert(new TypeSoin { TypeSoinId = Guid.NewGuid(), Nom = nom, Icone = "ic_timeline_soin" });
                }
            }
        }

        private static Constante NewConstante(int _number, string _nom, string _unite, string _icone)
        {
            return new Constante { ConstanteId = new Guid(0, 0, 0, 0, 1, 0, 0, 0, 0, 0, (byte)_number), Nom = _nom, Unite = _unite, Icone = _icone, SyncStatus = eSyncStatus.Synced };
        }
    }
}
