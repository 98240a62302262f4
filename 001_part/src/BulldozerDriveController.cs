/*
 * The forklift drive controller MissionP3S2 switches between: BulldozerScript under another name.
 */
public class BulldozerDriveController : BulldozerScript {}
