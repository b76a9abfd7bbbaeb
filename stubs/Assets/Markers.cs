// Stand-in for the Curved World shader asset (VacuumShaders.CurvedWorld): the scripts import the
// namespace but use none of its members, so one internal type makes it exist.
namespace VacuumShaders.CurvedWorld
{
    internal static class CurvedWorldMarker { }
}
