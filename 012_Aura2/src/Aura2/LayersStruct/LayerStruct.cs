// The layer structure that LayerStructFactory.GenerateLayerStruct builds and GFactory turns into
// code is the macro layer of PrintLayersCollection: one name for the same type.
global using LayerStruct = Aura2.LayersStruct.PrintLayer.PrintLayerMacro;
