/*
 * Four facing directions; a clip may carry one of them or none.
 */
namespace AlteTro.Assets.WorkingFormat;

public enum ClipDirection { Up, Right, Down, Left }
