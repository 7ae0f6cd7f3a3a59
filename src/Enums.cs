// The game's item, state and quest enums; the first value of each is its default.

public enum PickUpType { kPotion, kKey }

public enum PotionType { kBlack, kBlue, kGreen, kRed }

public enum KeyType { kBlue, kGold, kGreen, kSilver }

public enum BookType { kBlack, kBlue, kGreen, kOrange }

public enum ChestType { kBlue, kGreen, kRed, kWood }

public enum GemType { kBlue, kGreen, kRed, kPink }

public enum OtherMagicItemType { kCauldronBlue, kClawRed, kFeatherGreen, kSeedsPurple }

public enum MagicType { kBlack, kBlue, kGreen, kOrange }

public enum NymphState { kNone, kBlowPetals, kFly }

public enum FamilyInteractionState { kNeutral, kBecomingFamily, kBecameFamily }

public enum QuestType { kNone, kAction }
