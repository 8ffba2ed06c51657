/*
 * Gives placeholders the sign-in state, the UpsEmail value and the current MPPFile.
 */
using Velvario.MPPPCL.Mpp;

namespace GarnoRen.src
{
    public interface ILocalApp
    {
        bool IsSignedIn { get; }

        string UpsEmail { get; }

        MPPFile CurrentMppFile { get; }
    }
}
