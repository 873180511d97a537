/*
 * A positional record with value equality, holding a project path and a slicing date and time.
 */
using System;

namespace Aura.API.Contract.Internal.Slicing;

public record SaveSlicingResult(
    string ProjectPath,
    DateTime SlicingDateTime);
