// Stand-in for the devDept CAD engine's Entity base (the engine is not rebuilt): a type only.
namespace devDept.Eyeshot.Entities;

/// <summary>Base of the drawable entities.</summary>
public abstract class Entity
{
}
