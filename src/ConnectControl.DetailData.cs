/*
 * Builds per-card detail entries from the current battle command and serves read access to them
 * and to other connection state. SetDetialData takes the command at index 0 of commondList and
 * turns it into a BattleData.DetialData. It stores that entry under a card id in detialDic, but
 * only when GetDeialF accepts the id. GetDetialList, GetDetialStatusList and GetDetialMidList read
 * those lists back, and the last two apply the same filter. The remaining getters replace null or
 * missing fields with empty defaults, and GetBgm_Special maps a card's voice master id to a BGM
 * type.
 */
using System.Collections.Generic;
using static TCGCommon;

public partial class ConnectControl : AppBaseControl
{
    /// <summary>
    /// Returns without recording anything when commondList is empty. For STATUS details,
    /// saveStatus_ picks the command subtype that commond is cast to, and the cast throws if the
    /// command is another type. Branches that never assign cdid leave it at 0, so the entry is
    /// stored under 0 only if GetDeialF accepts that id.
    /// </summary>
    public void SetDetialData (CARDDETIAL detial_ , BattleData.DetialData.SAVESTATUS saveStatus_ ) 
    {
        BattleData.CommondData commond = GetCommondList();
        long cdid = 0;
        int cost = 0;
        int power = 0;
        int hp = 0;
        bool costF = false;
        bool powF = false;
        bool hpF = false;
        ConnectControl.PAYMENT_METHOD_OF_COST paymentMethodOfCost = ConnectControl.PAYMENT_METHOD_OF_COST.MEMORY;
        long m_cost =0;
        long s_cost = 0;
        bool costType_F = false;
        // Evaluated before the null check below, so the conditional keeps this line from
        // dereferencing a null command.
        string cost_str = commond == null ? string.Empty : commond.GetStatusStr();
        // Only the key and reset branches overwrite keyword, and trigger is passed through
        // unchanged in every branch.
        CARDKEYWORD keyword = CARDKEYWORD.MAX;
        CARDTRIGGER trigger = CARDTRIGGER.MAX;
        STATUS status = STATUS.PLAYER;
        BattleData.DetialData addData = null;
        int ent_bonus = 0;

        if (commond == null){
            return ;
        }

        // The entry is marked PLAYER when the command's cause mid equals this client's mid, and
        // ENEMY otherwise.
        status = (STATUS)( commond.GetCauseMid() == GetMiD() ? STATUS.PLAYER : STATUS.ENEMY );

        // Built up front with the cause cdid; the STATUS branch fills it through setters, while
        // the FROM and MAX branches replace it with a new entry whose last argument is 0.
        addData = new BattleData.DetialData( status , detial_ , keyword , trigger , paymentMethodOfCost , m_cost , s_cost , cost_str ,commond.GetCauseCdid() );

        switch (detial_) {
        case TCGCommon.CARDDETIAL.STATUS:
            {
                // A cause mid of 0 ends the call, so no STATUS entry is recorded for that command.
                if(commond.GetCauseMid()==0){
                    return;
                }
                switch (saveStatus_) {
                case BattleData.DetialData.SAVESTATUS.ADD:
                case BattleData.DetialData.SAVESTATUS.SUB:
                    {
                        // ADD and SUB share one computation; the sign comes from the command's own
                        // values.
                        BattleData.StatusBonusData statusBonus = (BattleData.StatusBonusData)(object)commond;
                        cdid = statusBonus.GetCdid();
                        BattleData.CARDDATA cData = GetCardData (cdid);

                        // Cost is the command's value at index 2 minus the card's current COST
                        // bonus, adjusted by earlier entries. Example: GetCost()[2]=3 and a card
                        // bonus of 1 give 2. If a matching earlier entry has a COST bonus of -2,
                        // the sum is 0, so cost becomes 2 (the negated earlier bonus) and the loop
                        // stops.
                        if (statusBonus.GetChangeCost ()) {
                            cost = 0;
                            List<BattleData.DetialData> list = GetDetialList( cdid ) ;

                            // GetDetialList never returns null, so an empty list leaves same false
                            // and the plain difference is used.
                            if(list!=null){
                                bool same = false;

                                for (int i = 0; i < list.Count; i++) {

                                    if(list[i]!=null && list[i].GetStatusChangeF()[0]){

                                        BattleData.CARDDATA cardData = GetCardData(list[i].GetCdid());
                                        BattleData.CARDDATA causeCardData = GetCardData( commond.GetCauseCdid()) ;

                                        // An entry matches when its card and the cause card share
                                        // a mid, or when its change flag is set; every match
                                        // overwrites cost, so the last match wins unless a sum
                                        // reaches zero.
                                        if( cardData.GetMID() == causeCardData.GetMID() || list[i].GetChangeF() ){
                                            same = true;
                                            cost = statusBonus.GetCost () [ 2 ] - cData.GetBonus( BattleData.STATUS_UPDATE.COST );
                                            cost += list[i].GetStatusBonus()[ (int)BattleData.STATUS_UPDATE.COST ];
                                            if(cost == 0)
                                            {
                                                cost = list[i].GetStatusBonus()[ (int)BattleData.STATUS_UPDATE.COST ] *-1 ;
                                                break;
                                            }
                                        }
                                    }
                                }

                                if(!same){
                                    cost = statusBonus.GetCost () [ 2 ] - cData.GetBonus( BattleData.STATUS_UPDATE.COST );
                                }
                            }

                        } else {
                            cost = 0;
                        }

                        if (statusBonus.GetChangePow ()) {
                            // Power is the difference between the command value and the card's
                            // POWER bonus. Example: a value of 5 with a bonus of 5 gives 0. The
                            // loop then finds an earlier POWER entry whose cdid equals the cause
                            // mid, or whose change flag is set, and with a bonus of 5 sets power
                            // to -5.
                            power = statusBonus.GetPower() [ 2 ] - cData.GetBonus( BattleData.STATUS_UPDATE.POWER );
                            if(power==0)
                            {
                                List<BattleData.DetialData> list = GetDetialList( cdid ) ;

                                for (int i = 0; i < list.Count; i++) {

                                    if(list[i].GetStatusChangeF()[1]){
                                        if( list[i].GetCdid()  == commond.GetCauseMid() || list[i].GetChangeF() )
                                        {
                                            power = list[i].GetStatusBonus()[ (int)BattleData.STATUS_UPDATE.POWER ]*-1 ;
                                            break;
                                        }
                                    }
                                }
                            }

                        } else {
                            power = 0;
                        }

                        if (statusBonus.GetChangeHp ()) {
                            // Same as power but for HP, using flag index 2 and the HP bonus.
                            hp = statusBonus.GetHp () [ 2 ] - cData.GetBonus( BattleData.STATUS_UPDATE.HP );
                            if(hp==0)
                            {
                                List<BattleData.DetialData> list = GetDetialList( cdid ) ;

                                for (int i = 0; i < list.Count; i++) {
                                    
                                    if(list[i].GetStatusChangeF()[2]){
                                        if( list[i].GetCdid()  == commond.GetCauseMid() || list[i].GetChangeF())
                                        {
                                            hp = list[i].GetStatusBonus()[ (int)BattleData.STATUS_UPDATE.HP ]*-1 ;
                                            break;
                                        }
                                    }
                                }
                            }


                        } else {
                            hp = 0;
                        }

                        // The flags record which stats the command touches, independent of the
                        // computed values, which can be zero.
                        costF = statusBonus.GetChangeCost () ;
                        powF = statusBonus.GetChangePow () ;
                        hpF = statusBonus.GetChangeHp () ;

                        // Only ADD and SUB set the turn-end bonus; every other branch stores 0.
                        ent_bonus = statusBonus.GetTurnEndBonus();
                    }
                    break;

                case BattleData.DetialData.SAVESTATUS.ADD_KEY:
                case BattleData.DetialData.SAVESTATUS.SUB_KEY:
                    {
                        BattleData.StatusBonusData statusBonus = (BattleData.StatusBonusData)(object)commond;
                        cdid = statusBonus.GetCdid();
                        BattleData.CARDDATA cData = GetCardData (cdid);

                        // Only the first keyword in the command's array is kept; cost, power and
                        // hp stay 0 and all change flags stay false.
                        keyword = (CARDKEYWORD)statusBonus.GetKeyword()[0];
                    }
                    break;

                case BattleData.DetialData.SAVESTATUS.CHANGE:
                    {
                        BattleData.StatusChangeData statusBonus = (BattleData.StatusChangeData)(object)commond;
                        cdid = statusBonus.GetCdid();
                        BattleData.CARDDATA cData = GetCardData (cdid);

                        // CHANGE stores absolute values: an unchanged cost becomes 0, but an
                        // unchanged power or hp falls back to the card's current value from
                        // GetNow.
                        cost = statusBonus.GetChangeCost() ? statusBonus.GetCst()[0] : 0;
                        power = statusBonus.GetChangePow () ? statusBonus.GetPow()[0] : cData.GetNow( BattleData.STATUS_UPDATE.POWER );
                        hp = statusBonus.GetChangeHp () ? statusBonus.GetHp () [0] : cData.GetNow( BattleData.STATUS_UPDATE.HP );

                        costF = statusBonus.GetChangeCost () ;
                        powF = statusBonus.GetChangePow () ;
                        hpF = statusBonus.GetChangeHp () ;

                    }
                    break;
                case BattleData.DetialData.SAVESTATUS.CHANGE_PAYMENT_METHOD_OF_COST:
                    {
                        BattleData.StatusChangePaymentMethodOfCostData statusBonus = (BattleData.StatusChangePaymentMethodOfCostData)(object)commond;
                        cdid = statusBonus.GetCdid();
                        BattleData.CARDDATA cData = GetCardData (cdid);
                        // When the payment method is not changed, MEMORY is stored and costType_F
                        // stays false.
                        paymentMethodOfCost = 
                            statusBonus.GetChangePaymentMethodOfCost() ? statusBonus.GetPaymentMethodOfCost(): ConnectControl.PAYMENT_METHOD_OF_COST.MEMORY;
                        costType_F = statusBonus.GetChangePaymentMethodOfCost() ;
                    }
                    break;
                case BattleData.DetialData.SAVESTATUS.RESET:
                    {
                        BattleData.StatusResetData statusBonus = (BattleData.StatusResetData)(object)commond;
                        cdid = statusBonus.GetCdid();
                        // RESET takes the first element of each stat array and marks the keyword
                        // SILENT, while the change flags remain false.
                        cost = statusBonus.GetCst()[ 0 ];
                        power = statusBonus.GetPow()[ 0 ];
                        hp = statusBonus.GetHp()[ 0 ];
                        keyword = CARDKEYWORD.SILENT;
                    }
                    break;
                }

                // Runs for every saveStatus, so a value not handled above stores the initial
                // defaults together with that status.
                addData.SetSaveStatus(saveStatus_);
                addData.SetStatusKey(keyword);
                addData.SetStatusBonus ( new int[3]{ cost , power , hp } );
                addData.SetStatusChangeF ( new[]{ costF , powF , hpF } );
                addData.SetStatusPaymentMethodOfCost( paymentMethodOfCost );
                addData.SetStatusPaymentMethodOfCostChangeF( costType_F );
                addData.SetTurnEndBonus( ent_bonus );
            }
            break;
        case TCGCommon.CARDDETIAL.FROM:
            {
                // Each hand cdid is assigned in turn, so cdid ends as the last one, or stays 0 for
                // an empty array.
                if(commond is BattleData.DrawData)
                {
                    BattleData.DrawData drawData = (BattleData.DrawData)(object)commond;
                    long[] handArray = drawData.GetHandCdid();

                    for (int i = 0; i < handArray.Length; i++) {
                        cdid = handArray [i];
                    }
                }
                // Replaces the prepared entry with one carrying 0 instead of the cause cdid.
                addData = new BattleData.DetialData( status , detial_ , keyword , trigger , paymentMethodOfCost , m_cost , s_cost , cost_str , 0 );
            }
            break;
        case TCGCommon.CARDDETIAL.MAX:
            {
                if(commond is BattleData.DrawData){
                    BattleData.DrawData drawData = (BattleData.DrawData)(object)commond;
                    long[] handArray = drawData.GetHandCdid();

                    for (int i = 0; i < handArray.Length; i++) {
                        cdid = handArray [i];
                    }
                }
                // Checked after DrawData, so a ReviveData command's cdid takes the place of
                // anything set above.
                if(commond is BattleData.ReviveData){
                    BattleData.ReviveData drawData = (BattleData.ReviveData)(object)commond;
                    long revive = drawData.GetCdid();
                    cdid = revive;
                }
                addData = new BattleData.DetialData( status , detial_ , keyword , trigger , paymentMethodOfCost , m_cost , s_cost , cost_str , 0 );
            }
            break;
        }

        // Recording happens only when GetDeialF accepts cdid; a null slot gets an empty list
        // first, so CheckDetialList always receives an existing list.
        if( GetDeialF( cdid ) )
        {
            if( detialDic[cdid] == null ){
                detialDic [cdid] = new List<BattleData.DetialData>();
            }

            CheckDetialList( cdid , addData );
        }
    }

    /// <summary>
    /// Without reset_, an existing list is kept and only a null slot is filled. With reset_, the
    /// slot is overwritten, and leaving dList_ out sets it to null.
    /// </summary>
    public void SetDetialList( long cdid_ ,  List<BattleData.DetialData> dList_ = null , bool reset_ = false )
    {
        if( GetDeialF( cdid_ ) )
        {
            if(!reset_){
                if( detialDic[cdid_] == null ){
                    detialDic [cdid_] = dList_;
                }
            }
            else{
                detialDic [cdid_] = dList_;
            }
        }
    }

    public void SetConnectErrorData( BattleData.ConnectErrorData data_ )
    {
        connectErrorData = data_;
    }

    /// <summary>
    /// The PCDATA record is read, changed, and written back through SetPcData for the given side.
    /// </summary>
    public void SetRecoverCdid( STATUS status_ , long cdid_ )
    {
        BattleData.PCDATA pcData = GetPcData (status_);
        pcData.SetLong( BattleData.PCDATA.LONG.RECOVER_CDID,cdid_ );
        SetPcData ( status_ , pcData );
    }

    /// <summary>
    /// Always updates the PLAYER record, never the enemy's.
    /// </summary>
    public void SetTimeUpCount( int count_ ){
        BattleData.PCDATA pcData = GetPcData (STATUS.PLAYER);
        pcData.SetInt( BattleData.PCDATA.INTGER.TIME_UP, count_ );
        SetPcData( STATUS.PLAYER , pcData);
    }

    public byte[] GetConnectByte()
    {
        // A null field yields a new empty array, so callers never receive null.
        return connectByte == null ? new byte[]{} : connectByte;
    }

    public string GetConnectStr()
    {
        // A null field yields string.Empty.
        return connectStr == null? string.Empty : connectStr;
    }

    /// <summary>
    /// An index at or past Count gives null, which SetDetialData treats as no command; a negative
    /// index throws from the List indexer.
    /// </summary>
    public BattleData.CommondData GetCommondList(int itera_ = 0)
    {
        return itera_ < commondList.Count?  commondList [itera_] : null;
    }

    public BattleData.ApiData GetApiList( int itera_ = 0)
    {
        // Unlike GetCommondList, a missing index yields a new empty ApiData rather than null.
        return itera_ < apiList.Count? apiList [itera_] : new BattleData.ApiData();
    }

    /// <summary>
    /// A fresh ReciveData is returned when the index is past Count or when the stored entry is
    /// null.
    /// </summary>
    public BattleData.ReciveData GetReciveList(int itera_ = 0)
    {
        BattleData.ReciveData recive = new BattleData.ReciveData ();
        if( reciveList.Count > itera_ ){
            recive = reciveList [itera_];
            if( recive == null && recive == null){
                recive = new BattleData.ReciveData();
            }
        }

        return recive;
    }

    /// <summary>
    /// True only when the attack in the first command's receive data targets cdid_; the result is
    /// also logged through GetSaveDamageList_Log.
    /// </summary>
    public bool GetReciveData_F( long cdid_ )
    {
        bool isF = false;
        BattleData.CommondData commond = self.GetCommondList ();
        if( commond == null ){
            return isF;
        }
        BattleData.ReciveData.ATTACK attack =  commond.GetReciveData ().attack;
        if( attack.GetCdid() == cdid_ )
        {
            isF = true;
        }
        GetSaveDamageList_Log ("GetReciveData_F::isF_::"+isF+"\n");
        return isF;
    }

    /// <summary>
    /// Never returns null. A stored list is returned as the same instance, so changes to it show in
    /// detialDic, while the empty fallback list is not stored.
    /// </summary>
    public List<BattleData.DetialData> GetDetialList( long cdid_ )
    {
        List<BattleData.DetialData> list = null;

        if( GetDeialF( cdid_ ) )
        {
            if( detialDic[cdid_] != null ){
                list = detialDic [cdid_];
            }
        }

        if (list==null) {
            list = new List<BattleData.DetialData>();
        }

        return list;
    }

    /// <summary>
    /// Collects the status of each stored entry, skipping entries whose change flag is set and, for
    /// FIELD, entries that change cost.
    /// </summary>
    public STATUS[] GetDetialStatusList( long cdid_ , long userID_ , BattleData.BATTLECARDDATA.PLACESTATE place_)
    {
        List<STATUS> list = new List<STATUS> ();

        if (GetDeialF (cdid_) && detialDic[cdid_] != null) {

            List<BattleData.DetialData> detialList = detialDic [cdid_];
            for (int i = 0; i < detialList.Count; i++) {
                bool isAdd = true;

                switch (place_) {
                case BattleData.BATTLECARDDATA.PLACESTATE.FIELD:
                    if (detialList [i].GetStatusChangeF () [(int)BattleData.STATUS_UPDATE.COST]) {
                        isAdd = false;
                    }
                    break;
                }

                if (detialList [i].GetChangeF ()) {
                    isAdd = false;
                }

                if (isAdd) {
                    list.Add (detialList [i].GetStatus ());
                }
            }
        }

        return list.ToArray();
    }
        
    /// <summary>
    /// Uses the same filter as GetDetialStatusList, so for the same cdid and place the two arrays
    /// line up index by index. Each string comes from the entry's GetStatusString, given the name
    /// of the entry's own card.
    /// </summary>
    public string[] GetDetialMidList( long cdid_ , BattleData.BATTLECARDDATA.PLACESTATE place_ )
    {
        List<string> list = new List<string> ();

        if( GetDeialF(  cdid_ ) && detialDic[cdid_] != null  ){
            List<BattleData.DetialData> detialList = detialDic [cdid_];
            for (int i = 0; i < detialList.Count; i++) {

                BattleData.CARDDATA cardData = GetCardData( detialList [i].GetCdid() );

                bool isAdd = true;

                string cost_str = string.Empty;

                cost_str = detialList [i].GetStatusString(cardData.GetName());

                switch (place_) {
                case BattleData.BATTLECARDDATA.PLACESTATE.FIELD:
                    if (detialList [i].GetStatusChangeF () [(int)BattleData.STATUS_UPDATE.COST]) {
                        isAdd = false;
                    }
                    break;
                }

                if (detialList [i].GetChangeF ()) {
                    isAdd = false;
                }
                if (isAdd) {
                    list.Add (cost_str);
                }
            }
        }

        return list.ToArray();
    }



    public BattleData.ReciveData GetSaveRecive()
    {
        // A null saved value gives a new default ReciveData.
        return saveRecive == null? new BattleData.ReciveData() : saveRecive;
    }

    public BattleData.ApiData GetSaveApi()
    {
        // A null saved value gives a new default ApiData.
        return saveApi == null ? new BattleData.ApiData() : saveApi;
    }

    /// <summary>
    /// Picks slot 0 or 1 of synchroData: PLAYER maps to 0 when GetUser_1P is true and to 1
    /// otherwise, ENEMY maps the opposite way, and other statuses keep the PLAYER mapping. The slot
    /// is wrapped in a new SynchroData with TYPE.NONE.
    /// </summary>
    public BattleData.SynchroData GetSynchroData(STATUS status_){
        bool isPlayer = GetUser_1P();
        int selectNum = isPlayer? 0 : 1 ;
        switch (status_) {
        case STATUS.PLAYER:
            selectNum = isPlayer? 0 : 1 ;
            break;
        case STATUS.ENEMY:
            selectNum = isPlayer? 1 : 0 ;
            break;
        }
        BattleData.SynchroData data;
        data = new BattleData.SynchroData ();
        data.SetSynchroData (synchroData[selectNum],BattleData.SynchroData.TYPE.NONE);
        return data;
    }

    public bool GetGiveUpF(){
        return gameData.GetGiveF ();
    }

    public bool GetSoulAddF()
    {
        return GetPcData (STATUS.PLAYER).GetBool ( BattleData.PCDATA.BOOL.SOUL_ADD_F );
    }

    /// <summary>
    /// A cdid of 0 returns 0 without a lookup. When the card's GetUsFlag is true, its mid minus one
    /// is returned, so a mid of 100002 gives 100001.
    /// </summary>
    public long GetVoiceMiD ( long cdid_ ){
        BattleData.CARDDATA cardData;
        cardData = new BattleData.CARDDATA ();

        long miD = 0;

        if (cdid_ != 0) {
            cardData = GetCardData (cdid_);
            miD = cardData.GetUsFlag() ? (cardData.GetMID () -1) : (cardData.GetMID());
        }

        return miD;
    }

    /// <summary>
    /// A matching miD selects a base index; loop_ adds 56, and isCheck_ falls back to MAX when
    /// BGM_Dic lacks the type. Example: 100001 gives 13, or 69 with loop_.
    /// </summary>
    public SoundConfig.BGM_Type GetBgm_Special( long cdid_ , bool loop_ = false , bool isCheck_ = true , bool isLoadF_ = false)
    {
        long miD = GetVoiceMiD (cdid_);

        int plusBgm = -1;
        SoundConfig.BGM_Type type = SoundConfig.BGM_Type.MAX;

        switch (miD) {
        case 100001:
        case 100087: plusBgm = 13; break;
        case 200001:
        case 200003: plusBgm = 14; break;
        case 500001: plusBgm = 15; break;
        case 200033: plusBgm = 16; break;
        case 400001: plusBgm = 17; break;
        case 500003: plusBgm = 18; break;
        case 100003: plusBgm = 19; break;
        case 300001: plusBgm = 20; break;
        case 400003: plusBgm = 21; break;
        case 300031: plusBgm = 22; break;
        case 500085: plusBgm = 24; break;
        case 100093: plusBgm = 28; break;
        case 200085: plusBgm = 29; break;
        case 500097: plusBgm = 30; break;
        case 200087: plusBgm = 31; break;
        case 400095: plusBgm = 32; break;
        case 500099: plusBgm = 33; break;
        case 100095: plusBgm = 34; break;
        case 300083: plusBgm = 35; break;
        case 400097: plusBgm = 36; break;
        case 300085: plusBgm = 37; break;
        case 300107: plusBgm = 38; break;
        case 100005: plusBgm = 39; break;
        case 500005: plusBgm = 40; break;
        case 200063: plusBgm = 41; break;
        case 300061: plusBgm = 42; break;
        case 400005: plusBgm = 43; break;
        case 100171: plusBgm = 44; break;
        case 200123:
        case 200125: plusBgm = 45; break;
        case 200127: plusBgm = 46; break;
        case 500135: plusBgm = 47; break;
        case 500137: plusBgm = 48; break;
        case 400173: plusBgm = 49; break;
        case 400131: plusBgm = 50; break;
        case 300119: plusBgm = 51; break;
        case 100133: plusBgm = 52; break;
        case 300157: plusBgm = 53; break;
        case 400133: plusBgm = 54; break;
        case 300121: plusBgm = 55; break;
        default: break;
        };

        // An unmatched miD leaves plusBgm at -1, so MAX is returned with no dictionary check.
        if (plusBgm != -1) {
            if (loop_) {
                plusBgm += 56;
            }

            type = (SoundConfig.BGM_Type)plusBgm;
            if (isCheck_) {
                if (!SoundConfig.BGM_Dic.ContainsKey (type)) {
                    type = SoundConfig.BGM_Type.MAX;
                }
            }
        }
        return type;
    }
}
