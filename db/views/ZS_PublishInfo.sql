-- 发布信息(Publication/fbrcxxSearch 所读之名): 即 LogicLayer.PublishInfo 所写的 fbxx
CREATE VIEW ZS_PublishInfo AS
select id, bt, lxm, fbrq, jzrq, fbdw, xxnr, fj from fbxx
