/* Stand-in for the native "key" library that GameCommand imports (GetIndexKey, GetResKey).
   The real library holds the keys that decrypt the game's hidden resources; this one holds
   no key: every call answers 0. */
int GetIndexKey(int i) { (void)i; return 0; }
int GetResKey(int i) { (void)i; return 0; }
